/*
 * A settings page that saves two checkbox options and a category 8 label, and runs a channel scan
 * on a worker thread. Each channel is listed with its number in each region, its categories and
 * its events. Checkbox changes are stored through Settings and passed to the SkyGrabber straight
 * away, and LoadSetting restores them when the page is built. Button1 disables the controls and
 * starts Grab. Grab writes its lines through the Log1 delegate and turns the controls back on
 * through the six SetBool delegates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using SetupTv;
using CustomDataGrabber;

namespace Freesat_Channel_and_EPG_Scanner
{
  public partial class Setup : SetupTv.SectionSettings
  {
		private ColumnHeader columnHeader1
		{
			get
			{
				return this._columnHeader1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._columnHeader1 = value;
			}
		}

		internal virtual Button Button1
		{
			get
			{
				return this._Button1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// A new handler is made on each set, but delegate equality compares target and
				// method, so the -= still removes the handler added by an earlier set.
				EventHandler handler = new EventHandler(this.Button1_Click);
				if (this._Button1 != null)
				{
					this._Button1.Click -= handler;
				}
				this._Button1 = value;
				if (this._Button1 != null)
				{
					this._Button1.Click += handler;
				}
			}
		}

		private CheckBox CheckBox9
		{
			get
			{
				return this._CheckBox9;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = new EventHandler(this.CheckBox9_CheckedChanged);
				if (this._CheckBox9 != null)
				{
					this._CheckBox9.CheckedChanged -= handler;
				}
				this._CheckBox9 = value;
				if (this._CheckBox9 != null)
				{
					this._CheckBox9.CheckedChanged += handler;
				}
			}
		}

		private CheckBox CheckBox1
		{
			get
			{
				return this._CheckBox1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler handler = new EventHandler(this.CheckBox1_CheckedChanged);
				if (this._CheckBox1 != null)
				{
					this._CheckBox1.CheckedChanged -= handler;
				}
				this._CheckBox1 = value;
				if (this._CheckBox1 != null)
				{
					this._CheckBox1.CheckedChanged += handler;
				}
			}
		}

		internal virtual TextBox CatByte8
		{
			get
			{
				return this._CatByte8;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._CatByte8 = value;
			}
		}

    public Setup()
    {
      // Settings and Grabber must exist before LoadSetting runs. Setting Checked there can raise
      // the CheckedChanged handlers, which write to both.
      Settings = new Settings();
      Log1 = new AddLog1(AddLog);
      Bool1 = new SetBool1(EnableButton1);
      Bool2 = new SetBool2(EnableCheckBox1);
      Bool3 = new SetBool3(EnableCheckBox9);
      Bool4 = new SetBool4(EnableCatByte8);
      Bool5 = new SetBool5(EnableListView1);
      Bool6 = new SetBool6(SetDefaultCursor);
      regions = new Dictionary<int, Region>();
      Grabber = new SkyGrabber();
      // LoadSetting reads controls that InitializeComponent creates, so it has to come after it.
      InitializeComponent();
      LoadSetting();
    }

    public delegate void AddLog1(string value);
    public delegate void SetBool1(bool value);
    public delegate void SetBool2(bool value);
    public delegate void SetBool3(bool value);
    public delegate void SetBool4(bool value);
    public delegate void SetBool5(bool value);
    public delegate void SetBool6(bool value);

    private Settings Settings;
    private AddLog1 Log1;
    private SetBool1 Bool1;
    private SetBool2 Bool2;
    private SetBool3 Bool3;
    private SetBool4 Bool4;
    private SetBool5 Bool5;
    private SetBool6 Bool6;
    private Dictionary<int, Region> regions;
    private SkyGrabber Grabber;

    private void AddLog(string value)
    {
      ListView1.Items.Add(value);
    }

    private void EnableButton1(bool value)
    {
      Button1.Enabled = value;
    }

    private void EnableCheckBox1(bool value)
    {
      CheckBox1.Enabled = value;
    }

    private void EnableCheckBox9(bool value)
    {
      CheckBox9.Enabled = value;
    }

    private void EnableCatByte8(bool value)
    {
      CatByte8.Enabled = value;
    }

    private void EnableListView1(bool value)
    {
      ListView1.Enabled = value;
    }

    private void SetDefaultCursor(bool value)
    {
      // False shows the wait cursor, so EnableControls(false) also marks the page as busy.
      Cursor = value ? Cursors.Default : Cursors.WaitCursor;
    }

    private void LoadSetting()
    {
      // Values are stored as bool.ToString() and compared exactly with "True". With no stored
      // value, GrabEPG defaults to on and FTAOnly to off.
      CheckBox1.Checked = Settings.GetSetting("GrabEPG", "True") == "True";
      CheckBox9.Checked = Settings.GetSetting("FTAOnly", "False") == "True";
      CatByte8.Text = Settings.GetSetting("CatByte8", "");
      Grabber.GrabEPG = CheckBox1.Checked;
      Grabber.FTAOnly = CheckBox9.Checked;
    }

    private void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
      Settings.SetSetting("GrabEPG", CheckBox1.Checked.ToString());
      Grabber.GrabEPG = CheckBox1.Checked;
    }

    private void CheckBox9_CheckedChanged(object sender, EventArgs e)
    {
      Settings.SetSetting("FTAOnly", CheckBox9.Checked.ToString());
      Grabber.FTAOnly = CheckBox9.Checked;
    }

    private void Button1_Click(object sender, EventArgs e)
    {
      // The text is read here on the UI thread and captured, so the worker thread never touches
      // the TextBox.
      string category8 = CatByte8.Text;
      Settings.SetSetting("CatByte8", category8);
      ListView1.Items.Clear();
      EnableControls(false);
      // Button1 stays disabled until Grab finishes, so a second scan cannot start while one is
      // running.
      new Thread(() => Grab(category8)).Start();
    }

    // Runs on the grab's own thread, so it reaches the page only through Invoke.
    private void Grab(string category8)
    {
      Grabber.Grab();
      // The page's region map is replaced by the grabber's map on each scan.
      regions = Grabber.Regions;
      foreach (Sky_Channel channel in Grabber.Channels.Values)
      {
        string line = channel.Channel_Name;
        foreach (Region region in regions.Values)
        {
          if (channel.ContainsLCN(region.BouquetID, region.RegionID))
          {
            // For example, channel "Alpha" with ID 101 in region "North" gives "Alpha, North 101".
            line += ", " + region.RegionName + " " + channel.GetLCN(region.BouquetID, region.RegionID).ChannelID;
          }
        }
        foreach (int category in channel.GetCategories())
        {
          // Category 8 shows the saved label when it is non-empty. Categories 3 and 8 with the
          // label "Kids" add " [3] [Kids]".
          line += " [" + (category == 8 && category8 != "" ? category8 : category.ToString()) + "]";
        }
        // Invoke waits until the UI thread has added the item, so lines appear in scan order.
        Invoke(Log1, line);
        foreach (SkyEvent skyEvent in channel.Events.Values)
        {
          // Event lines are indented four spaces under their channel and show the start time to
          // the minute.
          Invoke(Log1, "    " + skyEvent.StartTime.ToString("yyyy-MM-dd HH:mm") + " " + skyEvent.Title);
        }
      }
      Invoke(Log1, "Found " + Grabber.Channels.Count + " channels in " + regions.Count + " regions");
      EnableControls(true);
    }

    private void EnableControls(bool value)
    {
      foreach (Delegate enable in new Delegate[] { Bool1, Bool2, Bool3, Bool4, Bool5, Bool6 })
      {
        // Each delegate takes the same bool and runs synchronously on the UI thread.
        Invoke(enable, value);
      }
    }
  }
}
