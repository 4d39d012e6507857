/*
 * Holds the attributes of one service as plain properties: its id, name, provider, a category and
 * flags for free-to-air, radio, TV, HD and 3D. Every member is a direct get/set pair on a backing
 * field. The parameterless constructor leaves all flags false and the strings null.
 */
using System.Xml.Serialization;

namespace Freesat_Channel_and_EPG_Scanner
{
    public class SDTInfo
    {
        private int _sid;
        private string _ChannelName;
        private byte _Cat;
        private string _Provider;
        private bool _isFTA = false;
        private bool _isRadio = false;
        private bool _isTV = false;
        private bool _isHD = false;
        private bool _is3d = false;
        
        public int SID
        {
            get { return _sid; }
            set { _sid = value; }

        }
        public string ChannelName
        {
            get { return _ChannelName; }
            set { _ChannelName = value; }

        }
        public string Provider
        {
            get { return _Provider; }
            set { _Provider = value; }

        }
        public int Category
        {
            get { return _Cat; }
            // The checked cast throws OverflowException for any value outside 0 to 255 instead of
            // wrapping. For example, 300 is rejected and the stored category keeps its previous
            // value.
            set { _Cat= checked((byte)value); }

        }
        public bool isFTA
        {
            get { return _isFTA; }
            set { _isFTA = value; }

        }
        public bool isRadio
        {
            get { return _isRadio; }
            set { _isRadio = value; }

        }
        public bool isTV
        {
            get { return _isTV; }
            set { _isTV = value; }

        }
        public bool isHD
        {
            get { return _isHD; }
            set { _isHD = value; }

        }
        public bool is3D
        {
            get { return _is3d; }
            set { _is3d = value; }

        }
        public SDTInfo() { }
    }
}
