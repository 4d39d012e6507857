/*
 * Models channel and programme-guide data. Sky_Channel gathers a service's network, transport and
 * service ids, its names and numbers, de-duplicated categories, events, and per-bouquet,
 * per-region channel numbers held in LCNHolder objects. Those numbers live in one dictionary keyed
 * by the string "bouquet-region", so AddLCN, GetLCN and ContainsLCN must all build the same key.
 * SkyBouquet carries two flags and a section number for tracking how far a bouquet has been read.
 * HuffmanTreeNode links a parent and two children and derives each node's bit string from its
 * position; HuffHolder, Region and SkyEvent are plain holders.
 */
using System;
using System.Collections.Generic;


namespace Freesat_Channel_and_EPG_Scanner
{
    /// <summary>
    /// Pairs a number with the region it applies to; AddLCN stores the channel number itself in
    /// ChannelID.
    /// </summary>
    public class LCNHolder
    {
        private int _ChannelID = 0;
        private int _RID = 0;//RegionId
        public LCNHolder(int ChannelID, int RID)
        {
            _ChannelID = ChannelID;
            _RID = RID;
            
        }
        public int RID { 
            get
            {
                return _RID;
            }
            set
            {
                _RID = value;
            }
        }
        public int ChannelID
        {
            get
            {
                return _ChannelID;
            }
            set
            {
                _ChannelID = value;
            }
        }

    }
    public class Sky_Channel
    {
        private int _ChannelId;
        private List<int> _Categorys = new List<int>();
        private int _NID = 0;
        private int _TID = 0;
        private int _SID = 0;
        private string _Channel_Name;
        private bool _isPopulated = false;
        /// <summary>
        /// Keyed by bouquet and region joined with a hyphen, so bouquet 5, region 2 gives "5-2".
        /// Each pair therefore holds at most one entry.
        /// </summary>
        private Dictionary<string,LCNHolder> _epgChannelNumber=new Dictionary<string,LCNHolder>();
        private bool _encrypted;
        private string _Name;
        private bool _NewChannelRequired = false;
        private bool _HasChanged = false;
        private int _SkyNum = 0;
        private int _AlternateSkyNum = 0;
        /// <summary>
        /// Public and mutable; nothing in this class adds to it or reads it.
        /// </summary>
        public Dictionary<int,SkyEvent> Events = new Dictionary<int,SkyEvent>();

        public int AlternateSkyNum
        {
            get { return _AlternateSkyNum; }
            set { _AlternateSkyNum = value; }
        }

        /// <summary>
        /// Returns the dictionary's live value collection typed as object, so callers must cast it
        /// and will see later additions.
        /// </summary>
        public object LCNS
        {
            get
            {
                return _epgChannelNumber.Values;
            }
        }

        /// <summary>
        /// The count is boxed into an object.
        /// </summary>
        public object LCNCount
        {
            get
            {
                return _epgChannelNumber.Count;
            }
        }

        /// <summary>
        /// Checks and then indexes with the same key, returning null rather than throwing when the
        /// pair was never added.
        /// </summary>
        public LCNHolder GetLCN(int BouquetID, int RegionId)
        {
            if (_epgChannelNumber.ContainsKey(BouquetID.ToString() + "-" + RegionId.ToString()))
            {
                return _epgChannelNumber[BouquetID.ToString() + "-" + RegionId.ToString()];
            }
            return null;
        }
        public void AddLCN(int BouquetID, int RegionId, int LCN)
        {
            // Assigning through the indexer replaces any earlier number for the same bouquet and
            // region instead of throwing on a duplicate key.
            _epgChannelNumber[BouquetID.ToString() + "-" + RegionId.ToString()] = new LCNHolder(LCN, RegionId);
        }
        public bool ContainsLCN(int BouquetID, int RegionId)
        {
            return _epgChannelNumber.ContainsKey(BouquetID.ToString() + "-" + RegionId.ToString());
        }
        public bool HasChanged
        {
            get
            {
                return _HasChanged;
            }
            set
            {
                _HasChanged = value;
            }
        }
        public bool isPopulated
        {
            get
            {
                return _isPopulated;
            }
            set
            {
                _isPopulated = value;
            }
        }
        public bool AddChannelRequired
        {
            get
            {
                return _NewChannelRequired;
            }
            set
            { _NewChannelRequired = value; }
        }
        public int ChannelID
        {
            get
            {
                return _ChannelId;
            }
            set
            {
                _ChannelId = value;
            }
        }
        /// <summary>
        /// Returns false and leaves the list unchanged when the category is already present, so
        /// each value appears once, in the order it was first added.
        /// </summary>
        public bool AddCategory(int Category)
        {

            if (_Categorys.Contains(Category))
            {
                return false;
            }
            else
            {
                _Categorys.Add(Category);
                return true;
            }
        }
        public List<int> GetCategories()
        {
            // Hands out the internal list itself, so a caller that adds to it bypasses the
            // duplicate check.
            return _Categorys;
        }
        public int SkyNum
        {
            get
            {
                return _SkyNum;
            }
            set
            {
                _SkyNum = value;
            }
        }
        public int NID
        { get { return _NID; } set { _NID = value; } }
        public int TID
        { get { return _TID; } set { _TID = value; } }
        public int SID
        { get { return _SID; } set { _SID = value; } }
        public string Channel_Name
        {
            get
            {
                return _Channel_Name;
            }
            set
            {
                _Channel_Name = value;
            }
        }
    }
    public class SkyBouquet
    {
        private byte _firstReceivedSectionNumber;
        private bool  _isInitialized;
        private bool _isPopulated;

        public byte firstReceivedSectionNumber
        {
            get { return this._firstReceivedSectionNumber; }
            set { _firstReceivedSectionNumber = value; }
        }

        public bool isInitialized
        {
            get { return this._isInitialized; }
            set { _isInitialized = value; }
        }

        public bool isPopulated
        {
            get { return this._isPopulated; }
            set { _isPopulated = value; }
        }

        /// <summary>
        /// A new bouquet starts neither initialized nor populated; firstReceivedSectionNumber stays
        /// 0 until it is set.
        /// </summary>
        public SkyBouquet()
        {
            _isInitialized= false;
            _isPopulated = false;
        }
    }
    public class HuffHolder
    {
        private byte[] _buff;
        private int _Length;
        private String _NextID;
        public HuffHolder() { }
        public String NextID
        {
            get
            {
                return _NextID;
            }
            set
            {
                _NextID = value;
            }
        }
        public byte[] Buff
        {
            get
            {
                return _buff;
            }
            set
            {
                _buff = value;
            }
        }
        public int Length
        {
            get
            {
                return _Length;
            }
            set
            {
                _Length = value;
            }
        }

    }

    public class HuffmanTreeNode
    {
        public string Value =null;
        public HuffmanTreeNode Parent = null;
        public HuffmanTreeNode P1 = null;
        public HuffmanTreeNode P0 = null;
        /// <summary>
        /// Cache for Path; once filled it is never recomputed, even if the node is later moved.
        /// </summary>
        private string c = null;
        public HuffmanTreeNode() { }

        private bool Equals()
        {
            return false;
        }
        private bool ReferenceEquals()
        {
            return false;
        }
    
        /// <summary>
        /// Drops both child links and always returns true. The subtree below is only detached, and
        /// those children keep their Parent reference.
        /// </summary>
        public bool Clear()
        {
            this.P1 = null;
            if (this.P0 == null) return true;
            this.P0 = null;
            return true;
        }
        public string Path
        {
            get {
                // Computed lazily from the parent chain: a node in its parent's P0 slot adds "0"
                // and one in P1 adds "1", after the parent's own path. The root has no parent and
                // returns null, which C# concatenation treats as empty, so root, then its P1
                // child, then that child's P0 child yields "10".
                if (this.c == null && this.Parent != null)
                {
                    if (this.Parent.P0 == this)
                        this.c = "0";
                    if (this.Parent.P1 == this)
                        this.c = "1";
                    this.c = this.Parent.Path + this.c;
                }
                return this.c;
            }
        }
    }
    public class Region
    {
        public int BouquetID;
        public int RegionID;
        public string RegionName;
    }
    public class SkyEvent
    {
        public int EventID;
        public DateTime StartTime;
        public TimeSpan Duration;
        public string Title;
        public string Summary;
    }
}
