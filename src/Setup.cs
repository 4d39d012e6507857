using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SetupTv;
using CustomDataGrabber;

namespace Freesat_Channel_and_EPG_Scanner
{
  public partial class Setup : SetupTv.SectionSettings
  {
		private global::System.Windows.Forms.ColumnHeader columnHeader1
		{
			get
			{
				return this._columnHeader1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._columnHeader1 = value;
			}
		}

		internal virtual global::System.Windows.Forms.Button Button1
		{
			get
			{
				return this._Button1;
			}
			// Synchronized locks the instance, so concurrent sets cannot interleave the unhook and
			// rehook steps.
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				// A new delegate instance is built on every set; removal still works because
				// delegates compare equal by target and method, so the old control loses exactly
				// this handler before the new one gets it.
				global::System.EventHandler value2 = new global::System.EventHandler(this.Button1_Click);
				bool flag = this._Button1 != null;
				if (flag)
				{
					this._Button1.Click -= value2;
				}
				// Assigning null leaves the handler detached and attaches nothing.
				this._Button1 = value;
				flag = (this._Button1 != null);
				if (flag)
				{
					this._Button1.Click += value2;
				}
			}
		}

		private global::System.Windows.Forms.CheckBox CheckBox9
		{
			get
			{
				return this._CheckBox9;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				global::System.EventHandler value2 = new global::System.EventHandler(this.CheckBox9_CheckedChanged);
				bool flag = this._CheckBox9 != null;
				if (flag)
				{
					this._CheckBox9.CheckedChanged -= value2;
				}
				this._CheckBox9 = value;
				flag = (this._CheckBox9 != null);
				if (flag)
				{
					this._CheckBox9.CheckedChanged += value2;
				}
			}
		}

		private global::System.Windows.Forms.CheckBox CheckBox1
		{
			get
			{
				return this._CheckBox1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				global::System.EventHandler value2 = new global::System.EventHandler(this.CheckBox1_CheckedChanged);
				bool flag = this._CheckBox1 != null;
				if (flag)
				{
					this._CheckBox1.CheckedChanged -= value2;
				}
				this._CheckBox1 = value;
				flag = (this._CheckBox1 != null);
				if (flag)
				{
					this._CheckBox1.CheckedChanged += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.TextBox CatByte8
		{
			get
			{
				return this._CatByte8;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._CatByte8 = value;
			}
		}

    public Setup()
    {
      // Settings must exist before LoadSetting runs at the end of the constructor.
      Settings = new Settings();
      // The callbacks are created before InitializeComponent so they are already set before the
      // controls are built.
      Log1 = new AddLog1(AddLog);
      Bool1 = new SetBool1(SetBool);
      Bool2 = new SetBool2(SetBool22);
      Bool3 = new SetBool3(SetBool33);
      Bool4 = new SetBool4(SetBool44);
      Bool5 = new SetBool5(SetBool55);
      Bool6 = new SetBool6(SetBool66);
      regions = new Dictionary<int, Region>();
      // The grabber is created before LoadSetting, so loaded values can be applied to it.
      Grabber = new SkyGrabber();
      InitializeComponent();
      // Saved settings load last, after InitializeComponent has created the controls they fill.
      LoadSetting();
    }
  }
}
