/*
 * Decodes a CEA colorimetry data block from an EDID buffer into five colorimetry flags and four
 * metadata bits, and shows them as read-only properties for a property grid and XML. CreateBlock
 * must run first: it lets the base class take in the block, then reads byte 2 for the colorimetry
 * flags and byte 3 for the metadata bits. Modeline joins the names of the set colorimetry flags
 * into one summary string. SetSelectedInfo and UpdateSelectedInfo map between a selected byte cell
 * and its grid label, using the same offsets from BeginOffset that CreateBlock reads: 1 for the
 * extended tag, 2 for colorimetry and 3 for metadata.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalmeRo
{
    /// <summary>
    /// CEAColorimetryDataBlock class.
    /// </summary>
    [TypeConverterAttribute(typeof(PropertySorter))]
    public class CEAColorimetryDataBlock : CEADataBlockHeader
    {
        /// <summary>
        /// These strings serve as the grid labels, the Modeline names and the keys the selection
        /// mapping matches on, so renaming one changes all three uses.
        /// </summary>
        public const string strCategoryColorimetryDataBlock = "Colorimetry Data Block";
        public const string strCategoryColorimetry = "Colorimetry";
        public const string strDisplayNameAdobeRGB = "Adobe RGB";
        public const string strDisplayNameAdobeYCC601 = "Adobe YCC601";
        public const string strDisplayNamesYCC601 = "sYCC601";
        public const string strDisplayNamexyYCC709 = "xyYCC709";
        public const string strDisplayNamexyYCC601 = "xyYCC601";
        public const string strCategoryMetaData = "Meta Data";
        public const string strDisplayNameMD3 = "MD3";

        /// <summary>
        /// Set only by CreateBlock; until it runs they hold their default values, which Modeline
        /// and the properties then report.
        /// </summary>
        private Adobe_RGB mAdobe_RGB;
        private Adobe_YCC601 mAdobe_YCC601;
        private sYCC601 msYCC601;
        private xyYCC709 mxyYCC709;
        private xyYCC601 mxyYCC601;

        /// <summary>
        /// Metadata bits from byte 3, each 0 or 1 because DecodeMetaData shifts the bit down.
        /// </summary>
        private byte mMD3;
        private byte mMD2;
        private byte mMD1;
        private byte mMD0;

        /// <summary>
        /// CEAColorimetryDataBlock constructor.
        /// </summary>
        [TypeConverterAttribute(typeof(PropertySorter))]
        public CEAColorimetryDataBlock()
        {
        }

        /// <summary>
        /// CreateBlock method.
        /// </summary>
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // Byte 2 carries the colorimetry flags in bits 4 down to 0, and byte 3 carries the
            // metadata flags in bits 3 down to 0.
            byte data1 = GetByte(2);
            byte data2 = GetByte(3);

            // DecodeColorimetry leaves each bit in place, so for data1 = 0x14 Adobe_RGB gets 16,
            // sYCC601 gets 4 and the other three get 0; the enum casts take these values as they
            // are.
            mAdobe_RGB = (Adobe_RGB)DecodeColorimetry(data1, 4);
            mAdobe_YCC601 = (Adobe_YCC601)DecodeColorimetry(data1, 3);
            msYCC601 = (sYCC601)DecodeColorimetry(data1, 2);
            mxyYCC709 = (xyYCC709)DecodeColorimetry(data1, 1);
            mxyYCC601 = (xyYCC601)DecodeColorimetry(data1, 0);
            // DecodeMetaData shifts each bit down, so for data2 = 0x09 MD3 and MD0 are 1 and MD2
            // and MD1 are 0.
            mMD3 = DecodeMetaData(data2, 3);
            mMD2 = DecodeMetaData(data2, 2);
            mMD1 = DecodeMetaData(data2, 1);
            mMD0 = DecodeMetaData(data2, 0);
        }

        /// <summary>
        /// Hidden from the grid; it summarizes the colorimetry flags only and leaves out the
        /// metadata bits.
        /// </summary>
        [Browsable(false)]
        public string Modeline
        {
            get
            {
                string strModeline = string.Empty;
                List<string> lstrDisaplyNames = new List<string>();

                if (mAdobe_RGB == Adobe_RGB.Yes)
                    lstrDisaplyNames.Add(strDisplayNameAdobeRGB);

                if (mAdobe_YCC601 == Adobe_YCC601.Yes)
                    lstrDisaplyNames.Add(strDisplayNameAdobeYCC601);

                if (msYCC601 == sYCC601.Yes)
                    lstrDisaplyNames.Add(strDisplayNamesYCC601);

                if (mxyYCC709 == xyYCC709.Yes)
                    lstrDisaplyNames.Add(strDisplayNamexyYCC709);

                if (mxyYCC601 == xyYCC601.Yes)
                    lstrDisaplyNames.Add(strDisplayNamexyYCC601);

                // With no flag set the result is empty and with one flag it is just that name;
                // with more, every name but the last is followed by ", ", so Adobe RGB plus
                // sYCC601 gives "Adobe RGB, sYCC601".
                if (lstrDisaplyNames.Count == 1)
                    strModeline = lstrDisaplyNames[0];
                else if (lstrDisaplyNames.Count > 1)
                {
                    for (int i = 0; i < lstrDisaplyNames.Count - 1; i++)
                    {
                        strModeline += string.Format("{0}, ", lstrDisaplyNames[i]);
                    }
                    strModeline += lstrDisaplyNames[lstrDisaplyNames.Count - 1];
                }

                return strModeline;
            }
            // The empty setter discards any assigned value; the summary is rebuilt from the flag
            // fields on each read.
            set { }
        }

        /// <summary>
        /// DecodeColorimetry method.
        /// </summary>
        public static byte DecodeColorimetry(byte inputByte, int nBitNumber)
        {
            // Math.Pow(2, nBitNumber) builds a one-bit mask and the bit stays at its own position,
            // so 0x14 with bit 4 gives 16 and with bit 3 gives 0.
            return (byte)(inputByte & (int)Math.Pow(2, nBitNumber));
        }

        /// <summary>
        /// DecodeMetaData method.
        /// </summary>
        public static byte DecodeMetaData(byte inputByte, int nBitNumber)
        {
            // Uses the same mask as DecodeColorimetry, then shifts the bit down to position 0 so
            // the result is 0 or 1: 0x08 with bit 3 gives 8, then 1.
            byte by = (byte)(inputByte & (int)Math.Pow(2, nBitNumber));
            // Bit 0 needs no shift; for bit numbers 8 and up the mask lies outside the byte and
            // the result is 0.
            if( nBitNumber > 0 && nBitNumber < 8 )
                by >>= nBitNumber;
            return by;
        }

        #region SetSelectedInfo, UpdateSelectedInfo methods

        /// <summary>
        /// Method used to set SelectedInfo object when a cell is selected.
        /// </summary>
        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // nOffset is the cell's position within this block: with BeginOffset 4, cell 7 gives
            // offset 3 and is labeled MD3.
            int nOffset = selectedInfo.SelectedCellNumber - BeginOffset;

            // Byte 2 takes the Adobe RGB label although it carries all five colorimetry flags, and
            // byte 3 takes MD3 although it carries all four metadata bits; any other offset leaves
            // SelectedLabel unchanged here.
            switch (nOffset)
            {
                case 1:
                    SelectedInfo.SelectedLabel = strDisplayNameExtendedTypeTag;
                    break;
                case 2:
                    SelectedInfo.SelectedLabel = strDisplayNameAdobeRGB;
                    break;
                case 3:
                    SelectedInfo.SelectedLabel = strDisplayNameMD3;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Method used to update SelectedInfo object when an item in the property grid is selected.
        /// </summary>
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            // Grid items are matched first by category and then by display name, and each match
            // selects the single byte cell that holds the value; a match returns at once.
            if (FindCategory(e, strCategoryColorimetryDataBlock))
            {
                // The block type tag and the payload length both select the byte at BeginOffset
                // because they share that header byte.
                if (FindDisplayName(e, strDisplayNameBlockTypeTag))
                {
                    UpdateSelectedCells(BeginOffset, 1);
                    return;
                }
                else if (FindDisplayName(e, strDisplayNamePayloadLength))
                {
                    UpdateSelectedCells(BeginOffset, 1);
                    return;
                }
                else if (FindDisplayName(e, strDisplayNameExtendedTypeTag))
                {
                    UpdateSelectedCells(BeginOffset + 1, 1);
                    return;
                }
                else if (FindDisplayName(e, strDisplayNameAdobeRGB))
                {
                    // All five colorimetry items select the same cell, BeginOffset + 2, which is
                    // the byte CreateBlock decodes them from.
                    UpdateSelectedCells(BeginOffset + 2, 1);
                    return;
                }
                else if (FindDisplayName(e, strDisplayNameAdobeYCC601))
                {
                    UpdateSelectedCells(BeginOffset + 2, 1);
                    return;
                }
                else if (FindDisplayName(e, strDisplayNamesYCC601))
                {
                    UpdateSelectedCells(BeginOffset + 2, 1);
                    return;
                }
                else if (FindDisplayName(e, strDisplayNamexyYCC709))
                {
                    UpdateSelectedCells(BeginOffset + 2, 1);
                    return;
                }
                else if (FindDisplayName(e, strDisplayNamexyYCC601))
                {
                    UpdateSelectedCells(BeginOffset + 2, 1);
                    return;
                }
            }
            else if (FindCategory(e, strCategoryMetaData))
            {
                // Every item in the metadata category selects BeginOffset + 3, whichever of MD3 to
                // MD0 it is.
                UpdateSelectedCells(BeginOffset + 3, 1);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each property re-exposes a base or decoded value under this block's category, name and
        /// grid order; the empty setters discard assigned values, so the grid and XML show decoded
        /// data only.
        /// </summary>
        [Browsable(true), DisplayName(strDisplayNameBlockTypeTag), Description("Block Type Tag"),
        CategoryAttribute(strCategoryColorimetryDataBlock),
        TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter)), XmlElement]
        [PropertyOrder(0)]
        new public CEADataBlockTagCode CEADataBlockTagCode
        {
            get { return base.CEADataBlockTagCode; }
            set { }
        }

        [XmlElement]
        [PropertyOrder(1)]
        [DisplayName(strDisplayNamePayloadLength), Description("Length of the Following Data Block Payload (in Byes)"),
        Browsable(true), TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter)),
        CategoryAttribute(strCategoryColorimetryDataBlock)]
        new public byte PayloadLength
        {
            get { return base.PayloadLength; }
            set { }
        }

        /// <summary>
        /// The extended tag is shown as text taken from ExtendedTagCodeText.
        /// </summary>
        [XmlElement]
        [DisplayName(strDisplayNameExtendedTypeTag)]
        [Description(strDisplayNameExtendedTypeTag)]
        [TypeConverterAttribute(typeof(System.ComponentModel.ArrayConverter))]
        [PropertyOrder(2)]
        [Browsable(true)]
        [CategoryAttribute(strCategoryColorimetryDataBlock)]
        public string ExtendedTagCode
        {
            get { return ExtendedTagCodeText; }
            set { }
        }

        /// <summary>
        /// The colorimetry properties take PropertyOrder 3 to 7, in the same order that Modeline
        /// lists their names.
        /// </summary>
        [PropertyOrder(3)]
        [Description("Colorimetry Based on IEC 61966-2-5[33]")]
        [DisplayName(strDisplayNameAdobeRGB)]
        [Browsable(true)]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter)), XmlElement]
        [CategoryAttribute(strCategoryColorimetryDataBlock)]
        public Adobe_RGB Adobe_RGB
        {
            get { return mAdobe_RGB; }
            set { }
        }


        [DisplayName(strDisplayNameAdobeYCC601)]
        [CategoryAttribute(strCategoryColorimetryDataBlock), XmlElement]
        [Browsable(true)]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PropertyOrder(4)]
        [Description("Colorimetry Based on IEC 61966-2-5[33], Annex A")]
        public Adobe_YCC601 Adobe_YCC601
        {
            get { return mAdobe_YCC601; }
            set { }
        }


        [Browsable(true)]
        [CategoryAttribute(strCategoryColorimetryDataBlock)]
        [PropertyOrder(5)]
        [DisplayName(strDisplayNamesYCC601)]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [Description("Colorimetry Based on IEC 61966-2-1/Amment1[35]"), XmlElement]
        public sYCC601 sYCC601
        {
            get { return msYCC601; }
            set { }
        }


        [Browsable(true), DisplayName(strDisplayNamexyYCC709), CategoryAttribute(strCategoryColorimetryDataBlock)]
        [PropertyOrder(6)]
        [XmlElement]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [Description("High Definition Colorimetry Based on IEC 61966-2-4 [5]")]
        public xyYCC709 xyYCC709
        {
            get { return mxyYCC709; }
            set { }
        }

        [DisplayName(strDisplayNamexyYCC601)]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [PropertyOrder(7)]
        [CategoryAttribute(strCategoryColorimetryDataBlock)]
        [Description("Standard Definition Colorimetry Based on IEC 61966-2-4 [5]"), XmlElement,
        Browsable(true)]
        public xyYCC601 xyYCC601
        {
            get { return mxyYCC601; }
            set { }
        }


        /// <summary>
        /// The metadata properties form their own category, which UpdateSelectedInfo maps as a
        /// whole to the cell at BeginOffset + 3.
        /// </summary>
        [PropertyOrder(8)]
        [CategoryAttribute(strCategoryMetaData), DisplayName(strDisplayNameMD3)]
        [Description("Meta Data"), XmlElement]
        [Browsable(true)]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public byte MD3
        {
            get { return mMD3; }
            set { }
        }

        [Browsable(true), XmlElement]
        [PropertyOrder(9)]
        [Description("Meta Data")]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        [DisplayName("MD2"), CategoryAttribute(strCategoryMetaData)]
        public byte MD2
        {
            get { return mMD2; }
            set { }
        }

        [PropertyOrder(10), XmlElement, CategoryAttribute(strCategoryMetaData), Description("Meta Data")]
        [DisplayName("MD1")]
        [Browsable(true)]
        [TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public byte MD1
        {
            get { return mMD1; }
            set { }
        }

        [XmlElement, Browsable(true), Description("Meta Data"), CategoryAttribute(strCategoryMetaData), PropertyOrder(11),
        TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter)), DisplayName("MD0")]
        public byte MD0
        {
            get { return mMD0; }
            set { }
        }

        #endregion
    }
}
