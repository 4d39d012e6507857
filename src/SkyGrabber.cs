namespace CustomDataGrabber
{
    public class SkyGrabber
    {
        public bool GrabEPG;
        public bool FTAOnly;
    }
}
