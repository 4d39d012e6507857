using System.IO;
using Freesat_Channel_and_EPG_Scanner;
using Xunit;

public class Tests
{
    [Fact]
    public void OptionsSurviveARestart()
    {
        File.Delete(Settings.FileName);
        Setup setup = new Setup();
        Assert.True(setup._CheckBox1.Checked);
        Assert.False(setup._CheckBox9.Checked);
        Assert.Equal("", setup.CatByte8.Text);
        setup._CheckBox1.Checked = false;
        setup._CheckBox9.Checked = true;
        new Settings().SetSetting("CatByte8", "Films");
        setup = new Setup();
        Assert.False(setup._CheckBox1.Checked);
        Assert.True(setup._CheckBox9.Checked);
        Assert.Equal("Films", setup.CatByte8.Text);
    }
}
