/*
 * Builds channels, regions, service details and events from a stream of table sections. Grab
 * clears every dictionary, then dispatches each section on its first byte. Bouquet sections create
 * channels and regions, and service sections fill SDTInfos. Event sections are read only when
 * GrabEPG is set, and attach to channels already known by SID. Afterwards service names are copied
 * onto channels and FTAOnly prunes them. Coded event text is decoded against the Huffman tree the
 * constructor loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Freesat_Channel_and_EPG_Scanner;
using SetupTv;

namespace CustomDataGrabber
{
    public class SkyGrabber
    {
        public Dictionary<int, Sky_Channel> Channels = new Dictionary<int, Sky_Channel>();
        public Dictionary<int, Region> Regions = new Dictionary<int, Region>();
        public Dictionary<int, SDTInfo> SDTInfos = new Dictionary<int, SDTInfo>();
        public Dictionary<int, SkyBouquet> Bouquets = new Dictionary<int, SkyBouquet>();
        public bool GrabEPG;
        public bool FTAOnly;
        private HuffmanTreeNode Tree = new HuffmanTreeNode();

        // Builds the Huffman tree from the shipped table's <text>=<bits> lines.
        public SkyGrabber()
        {
            // The text is everything before the last equals sign, and each 0 or 1 after it walks
            // one step from the root, creating nodes as needed. So a line x=01 stores x at the P1
            // child of the root's P0 child.
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Huffman.txt")))
            {
                int equals = line.LastIndexOf('=');
                HuffmanTreeNode node = Tree;
                foreach (char bit in line.Substring(equals + 1))
                {
                    HuffmanTreeNode next = (bit == '0' ? node.P0 : node.P1) ?? new HuffmanTreeNode { Parent = node };
                    if (bit == '0')
                    {
                        node.P0 = next;
                    }
                    else
                    {
                        node.P1 = next;
                    }
                    node = next;
                }
                node.Value = line.Substring(0, equals);
            }
        }

        public void Grab()
        {
            Channels.Clear();
            Regions.Clear();
            SDTInfos.Clear();
            Bouquets.Clear();
            foreach (byte[] section in Card.Sections())
            {
                if (section[0] == 0x4A)
                {
                    ReadBAT(section);
                }
                else if (section[0] == 0x42 || section[0] == 0x46)
                {
                    ReadSDT(section);
                }
                else if (section[0] >= 0x4E && section[0] <= 0x6F && GrabEPG)
                {
                    ReadEIT(section);
                }
            }
            // Iterates a copy because removing from Channels during enumeration would throw.
            foreach (Sky_Channel channel in new List<Sky_Channel>(Channels.Values))
            {
                SDTInfo info;
                if (SDTInfos.TryGetValue(channel.SID, out info))
                {
                    channel.Channel_Name = info.ChannelName;
                }
                // A failed TryGetValue leaves info null, so FTAOnly also drops channels with no
                // service entry.
                if (FTAOnly && (info == null || !info.isFTA))
                {
                    Channels.Remove(channel.ChannelID);
                }
            }
        }

        private void ReadBAT(byte[] s)
        {
            int bouquetID = Word(s, 3);
            SkyBouquet bouquet;
            if (!Bouquets.TryGetValue(bouquetID, out bouquet))
            {
                Bouquets[bouquetID] = bouquet = new SkyBouquet();
            }
            if (bouquet.isPopulated)
            {
                return;
            }
            // The first section number seen is remembered; when it recurs the bouquet is marked
            // populated and all its later sections are skipped, so each section is parsed once per
            // Grab.
            if (!bouquet.isInitialized)
            {
                bouquet.firstReceivedSectionNumber = s[6];
                bouquet.isInitialized = true;
            }
            else if (bouquet.firstReceivedSectionNumber == s[6])
            {
                bouquet.isPopulated = true;
                return;
            }
            int i = 10;
            // The first descriptor loop starts at byte 10 with its 12-bit length at bytes 8–9; in
            // a 0xD4 descriptor each region entry has its ID at j and a name length at j+5,
            // followed by the name.
            for (; i < 10 + Length(s, 8); i += 2 + s[i + 1])
            {
                for (int j = i + 2; s[i] == 0xD4 && j < i + 2 + s[i + 1]; j += 6 + s[j + 5])
                {
                    Regions[Word(s, j)] = new Region { BouquetID = bouquetID, RegionID = Word(s, j), RegionName = Encoding.ASCII.GetString(s, j + 6, s[j + 5]) };
                }
            }
            // i now points at the 12-bit length of the transport-stream loop, whose entries hold
            // TID, NID and a descriptor length before their descriptors.
            int end = i + 2 + Length(s, i);
            for (i += 2; i < end; i += 6 + Length(s, i + 4))
            {
                for (int d = i + 6; d < i + 6 + Length(s, i + 4); d += 2 + s[d + 1])
                {
                    for (int j = d + 2; s[d] == 0xD3 && j < d + 2 + s[d + 1]; j += 5 + s[j + 4])
                    {
                        Sky_Channel channel;
                        // A channel is created only on its first appearance, so SID, TID and NID
                        // come from the first bouquet listing it, while each bouquet adds its own
                        // 4-byte records.
                        int channelID = Word(s, j + 2) & 0x7FFF;
                        if (!Channels.TryGetValue(channelID, out channel))
                        {
                            Channels[channelID] = channel = new Sky_Channel { ChannelID = channelID, SID = Word(s, j), TID = Word(s, i), NID = Word(s, i + 2) };
                        }
                        for (int k = j + 5; k < j + 5 + s[j + 4]; k += 4)
                        {
                            // The last argument keeps the low 12 bits: bytes 0x81 0x2D give 0x12D,
                            // which is 301.
                            channel.AddLCN(bouquetID, Word(s, k + 2), Word(s, k) & 0x0FFF);
                        }
                    }
                    for (int j = d + 2; s[d] == 0xD5 && j < d + 2 + s[d + 1]; j += 3)
                    {
                        // Each 3-byte entry is a SID and a category byte; only channels already
                        // created receive it.
                        foreach (Sky_Channel channel in ChannelsOf(Word(s, j)))
                        {
                            channel.AddCategory(s[j + 2]);
                        }
                    }
                }
            }
        }

        private void ReadSDT(byte[] s)
        {
            // Entries start at byte 11 and the last four bytes are never parsed; a clear 0x10 bit
            // in byte i+3 means isFTA, and Length masks that bit out of the descriptor length.
            for (int i = 11; i < s.Length - 4; i += 5 + Length(s, i + 3))
            {
                SDTInfo info = new SDTInfo { SID = Word(s, i), isFTA = (s[i + 3] & 0x10) == 0 };
                for (int d = i + 5; d < i + 5 + Length(s, i + 3); d += 2 + s[d + 1])
                {
                    if (s[d] == 0x48)
                    {
                        // name indexes the channel name's length byte, which follows the provider
                        // name.
                        int name = d + 4 + s[d + 3];
                        info.Provider = Encoding.ASCII.GetString(s, d + 4, s[d + 3]);
                        info.ChannelName = Encoding.ASCII.GetString(s, name + 1, s[name]);
                        info.isTV = s[d + 2] == 0x01 || s[d + 2] == 0x19;
                        info.isRadio = s[d + 2] == 0x02;
                        info.isHD = s[d + 2] == 0x19;
                    }
                }
                SDTInfos[info.SID] = info;
            }
        }

        private void ReadEIT(byte[] s)
        {
            // An event whose SID has no channel yet is read and dropped; matching channels share
            // one SkyEvent, and a repeated EventID replaces the earlier one.
            List<Sky_Channel> channels = ChannelsOf(Word(s, 3));
            for (int i = 14; i < s.Length - 4; i += 12 + Length(s, i + 10))
            {
                // Start is a day count from the Modified Julian Date epoch plus BCD hours, minutes
                // and seconds; bytes 0x19 0x30 0x00 give 19:30:00.
                SkyEvent skyEvent = new SkyEvent { EventID = Word(s, i), StartTime = new DateTime(1858, 11, 17, 0, 0, 0, DateTimeKind.Utc).AddDays(Word(s, i + 2)) + Time(s, i + 4), Duration = Time(s, i + 7) };
                for (int d = i + 12; d < i + 12 + Length(s, i + 10); d += 2 + s[d + 1])
                {
                    if (s[d] == 0x4D)
                    {
                        skyEvent.Title = Text(s, d + 6, s[d + 5]);
                        skyEvent.Summary = Text(s, d + 7 + s[d + 5], s[d + 6 + s[d + 5]]);
                    }
                }
                foreach (Sky_Channel channel in channels)
                {
                    channel.Events[skyEvent.EventID] = skyEvent;
                }
            }
        }

        // Text whose first byte is 0x1F is Huffman-coded from its third byte on; any other is plain.
        private string Text(byte[] s, int i, int length)
        {
            if (length == 0 || s[i] != 0x1F)
            {
                return Encoding.ASCII.GetString(s, i, length);
            }
            StringBuilder text = new StringBuilder();
            HuffmanTreeNode node = Tree;
            // Bits are read most significant first; a node with a value appends it and restarts at
            // the root, while a missing branch or STOP ends decoding.
            for (int bit = 16; bit < length * 8; bit++)
            {
                node = ((s[i + bit / 8] >> (7 - bit % 8)) & 1) == 0 ? node.P0 : node.P1;
                if (node == null || node.Value == "STOP")
                {
                    break;
                }
                if (node.Value != null)
                {
                    text.Append(node.Value);
                    node = Tree;
                }
            }
            return text.ToString();
        }

        private static TimeSpan Time(byte[] s, int i)
        {
            return new TimeSpan(Bcd(s[i]), Bcd(s[i + 1]), Bcd(s[i + 2]));
        }

        private static int Bcd(byte b)
        {
            // Packed decimal: 0x45 gives 4*10 + 5 = 45.
            return (b >> 4) * 10 + (b & 0x0F);
        }

        private List<Sky_Channel> ChannelsOf(int SID)
        {
            return new List<Sky_Channel>(Channels.Values).FindAll(channel => channel.SID == SID);
        }

        private static int Word(byte[] s, int i)
        {
            return (s[i] << 8) | s[i + 1];
        }

        private static int Length(byte[] s, int i)
        {
            // Keeps the low 12 bits of the big-endian word: bytes 0xF0 0x12 give 18.
            return Word(s, i) & 0x0FFF;
        }
    }
}
