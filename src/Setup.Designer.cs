using System.Drawing;
using System.Windows.Forms;

namespace Freesat_Channel_and_EPG_Scanner
{
  public partial class Setup
  {
    private ColumnHeader _columnHeader1;
    private Button _Button1;
    internal CheckBox _CheckBox1;
    internal CheckBox _CheckBox9;
    private TextBox _CatByte8;
    private Label Label1;
    internal ListView ListView1;

    private void InitializeComponent()
    {
      columnHeader1 = new ColumnHeader();
      Button1 = new Button();
      CheckBox1 = new CheckBox();
      CheckBox9 = new CheckBox();
      CatByte8 = new TextBox();
      Label1 = new Label();
      ListView1 = new ListView();
      SuspendLayout();
      Button1.Location = new Point(8, 8);
      Button1.Text = "Grab";
      CheckBox1.Location = new Point(96, 8);
      CheckBox1.Text = "Grab EPG";
      CheckBox9.Location = new Point(200, 8);
      CheckBox9.Size = new Size(200, 24);
      CheckBox9.Text = "Free-to-air channels only";
      Label1.Location = new Point(8, 44);
      Label1.AutoSize = true;
      Label1.Text = "Category 8 name";
      CatByte8.Location = new Point(120, 40);
      CatByte8.Size = new Size(150, 20);
      columnHeader1.Text = "Log";
      columnHeader1.Width = 480;
      ListView1.Columns.Add(columnHeader1);
      ListView1.View = View.Details;
      ListView1.Location = new Point(8, 72);
      ListView1.Size = new Size(504, 340);
      ListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      Controls.AddRange(new Control[] { Button1, CheckBox1, CheckBox9, Label1, CatByte8, ListView1 });
      Size = new Size(520, 420);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
