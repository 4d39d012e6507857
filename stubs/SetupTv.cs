// Stand-in for the TV server's setup program and its tuner card, which can't be had here:
// the host shows the page in a window, and the card hands on the sections of a capture file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SetupTv
{
    public class SectionSettings : UserControl
    {
    }

    public static class Card
    {
        public static string CaptureFile;

        // A section is its table_id, two bytes whose low 12 bits are section_length, then section_length bytes.
        public static IEnumerable<byte[]> Sections()
        {
            byte[] data = File.ReadAllBytes(CaptureFile);
            for (int i = 0; i + 3 <= data.Length; )
            {
                byte[] section = new byte[3 + (((data[i + 1] & 0x0F) << 8) | data[i + 2])];
                Array.Copy(data, i, section, 0, section.Length);
                i += section.Length;
                yield return section;
            }
        }
    }

    public static class Host
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Card.CaptureFile = args[0];
            Form form = new Form { Text = "Setup", ClientSize = new System.Drawing.Size(520, 420) };
            form.Controls.Add(new Freesat_Channel_and_EPG_Scanner.Setup { Dock = DockStyle.Fill });
            Application.Run(form);
        }
    }
}
