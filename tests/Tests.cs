/*
 * Exercises the setup control and the grabber against one capture file. It covers a settings round
 * trip across two Setup instances and two full grabs driven through the control's button and read
 * back from its log list. It also checks decoded event fields from a direct SkyGrabber run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CustomDataGrabber;
using Freesat_Channel_and_EPG_Scanner;
using SetupTv;
using Xunit;

public class Tests
{
    public Tests()
    {
        Card.CaptureFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "capture.bin");
    }

    [Fact]
    public void OptionsSurviveARestart()
    {
        // Deleting the settings file first means the defaults are checked: EPG on, free-to-air
        // off, empty category name.
        File.Delete(Settings.FileName);
        Setup setup = new Setup();
        Assert.True(setup._CheckBox1.Checked);
        Assert.False(setup._CheckBox9.Checked);
        Assert.Equal("", setup.CatByte8.Text);
        // The checkbox changes are expected to persist through Setup alone, while CatByte8 is
        // written directly through Settings before a fresh Setup reloads everything.
        setup._CheckBox1.Checked = false;
        setup._CheckBox9.Checked = true;
        new Settings().SetSetting("CatByte8", "Films");
        setup = new Setup();
        Assert.False(setup._CheckBox1.Checked);
        Assert.True(setup._CheckBox9.Checked);
        Assert.Equal("Films", setup.CatByte8.Text);
    }

    private static List<string> Grab(bool ftaOnly, string category8)
    {
        Setup setup = new Setup();
        setup._CheckBox1.Checked = true;
        setup._CheckBox9.Checked = ftaOnly;
        setup.CatByte8.Text = category8;
        Form form = new Form();
        form.Controls.Add(setup);
        // PerformClick only clicks a control that can be selected, hence the shown form.
        form.Show();
        setup.Button1.PerformClick();
        // Pumping messages until the button is enabled again treats its re-enabling as the end of
        // the grab; the do-while pumps at least once.
        do
        {
            Application.DoEvents();
        }
        while (!setup.Button1.Enabled);
        List<string> lines = new List<string>();
        foreach (ListViewItem item in setup.ListView1.Items)
        {
            lines.Add(item.Text);
        }
        form.Close();
        return lines;
    }

    [Fact]
    public void GrabListsChannelsWithRegionalNumbersCategoriesAndEvents()
    {
        List<string> lines = Grab(false, "Films");
        int bbcOne = lines.IndexOf("BBC One, London 101, Wales 101 [1] [Films]");
        Assert.Equal("    2026-12-14 18:00 News at Six", lines[bbcOne + 1]);
        Assert.Equal("    2026-12-14 19:30 EastEnders", lines[bbcOne + 2]);
        Assert.Equal("    2026-12-14 22:30 Newsnight", lines[lines.IndexOf("BBC Two, London 102, Wales 102 [1]") + 1]);
        Assert.Contains("ITV1, London 103 [1]", lines);
        Assert.Contains("Movies Plus, London 300, Wales 300 [3] [Films]", lines);
        Assert.Equal("Found 6 channels in 2 regions", lines[lines.Count - 1]);
    }

    [Fact]
    public void FreeToAirOnlyDropsPayChannelsAndEmptyCategory8NameShowsItsNumber()
    {
        List<string> lines = Grab(true, "");
        // With an empty name, category 8 is shown by its number, and dropping the non-free channel
        // leaves five.
        Assert.Contains("BBC One, London 101, Wales 101 [1] [8]", lines);
        Assert.DoesNotContain(lines, line => line.StartsWith("Movies Plus"));
        Assert.Equal("Found 5 channels in 2 regions", lines[lines.Count - 1]);
    }

    [Fact]
    public void EventTitlesAreCodedOrPlainAndNotReadWithGrabEPGOff()
    {
        SkyGrabber grabber = new SkyGrabber { GrabEPG = true };
        grabber.Grab();
        Assert.Equal("News at Six", grabber.Channels[0x0101].Events[1].Title);
        Assert.Equal(TimeSpan.FromMinutes(30), grabber.Channels[0x0101].Events[1].Duration);
        Assert.Equal("Newsnight", grabber.Channels[0x0102].Events[7].Title);
        // Grab clears Channels and rebuilds them, so with GrabEPG off no events from the first run
        // can remain.
        grabber.GrabEPG = false;
        grabber.Grab();
        Assert.All(grabber.Channels.Values, channel => Assert.Empty(channel.Events));
    }
}
