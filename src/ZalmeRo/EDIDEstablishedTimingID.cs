using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZalmeRo
{
    /// <summary>
    /// EDID Established Timing I and II and Manufacturer Timing data block
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDEstablishedTimingID : EDIDSegment
    {
        TimingCategory mTimingCategory;
        byte mTimingData;
        int mTimingID;

        /// <summary>
        /// Constructor
        /// </summary>
        public EDIDEstablishedTimingID()
        {
        }

        /// <summary>
        /// Sets the intial state of the buffer based on the timing category and member id
        /// </summary>
        /// <param name="EDIDBufferSource">EDID data</param>
        /// <param name="nBeginOffset">Begin offset</param>
        /// <param name="nBlockSize">1 Byte</param>
        /// <param name="nBlockNumber">EDID Block Number</param>
        /// <param name="timingCategory">Enumeration of the timing category</param>
        /// <param name="nTimingID">Timing index id</param>
        public void CreateEDIDBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber, TimingCategory timingCategory, int nTimingID)
        {
            CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // Every timing object keeps its own copy of the shared timing byte, and mTimingID
            // selects the bit inside it.
            mTimingData = GetByte(0);
            mTimingID = nTimingID;
            mTimingCategory = timingCategory;
        }

        /// <summary>
        /// Returns a bool indicating if the individual bit associated with the timing structure is on or off
        /// </summary>
        /// <returns>Boolean- ON or off</returns>
        public bool IsUsed()
        {
            // mTimingID is a bit number from 0 to 7; for example data 0x21 with ID 5 is used, but
            // with ID 4 it is not.
            return EDIDCalculator.IsBitSet(mTimingData, mTimingID);
        }

        /// <summary>
        /// Creates the data member representing the timing information to a string
        /// </summary>
        /// <returns>Returns the timing data to a string</returns>
        public override string ToString()
        {
            if (IsUsed())
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }

        /// <summary>
        /// Creates the data member representing the timing information to a string
        /// </summary>
        /// <returns>Returns the timing data to a string</returns>
        public string TimingPrintedString()
        {
            if (IsUsed())
            {
                return EstablishedTimingString(mTimingCategory, mTimingID);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the corresponding timing category and member
        /// </summary>
        [Browsable(false)]
        public string DisplayTimingID
        {
            get
            {
                // Unlike TimingPrintedString, this returns the label even when the bit is clear.
                return EstablishedTimingString(mTimingCategory, mTimingID);
            }
        }

        /// <summary>
        /// Sets and returns the timing data for an item
        /// </summary>
        [Browsable(false)]
        public byte TimingData
        {
            get
            {
                return mTimingData;
            }
            // This setter changes only the cached byte, not the source buffer, so IsUsed follows
            // the new value.
            set
            {
                mTimingData = value;
            }
        }

        /// <summary>
        /// Returns the category enumeration associated with the timing structure
        /// </summary>
        [Browsable(false)]
        public TimingCategory TimingCategory
        {
            get
            {
                return mTimingCategory;
            }
        }

        /// <summary>
        /// This method will check the passed category and look up the timing configuration for the selected parameter.
        /// </summary>
        /// <param name="timingCategory">For detecting the type of timings</param>
        /// <param name="bTimingBitNumber">For detecting the timings with a selected member in a timing table</param>
        /// <returns>The timing information for an item</returns>
        public static string EstablishedTimingString(TimingCategory timingCategory, int bTimingBitNumber)
        {
            string strEstablishedTimingCategory = string.Empty;
            // A category with no matching case falls through to an empty string.
            switch (timingCategory)
            {
                case TimingCategory.I:
                    {
                        strEstablishedTimingCategory = EstablishedTimingI(bTimingBitNumber);
                        break;
                    }
                case TimingCategory.II:
                    {
                        strEstablishedTimingCategory = EstablishedTimingII(bTimingBitNumber);
                        break;
                    }
                case TimingCategory.Manufacturer:
                    {
                        strEstablishedTimingCategory = EstablishedManufacturerTiming(bTimingBitNumber);
                        break;
                    }
            }
            return strEstablishedTimingCategory;
        }

        /// <summary>
        /// Returns the timing information for an item.
        /// </summary>
        /// <param name="nBitNumber">Detects timings with a selected member in a timing table</param>
        /// <returns>
        /// Established Timings I
        ///   Bit 
        ///   Number      Item
        /// ---------------------------------
        ///     7        720x400 @ 70 Hz
        ///     6        720x400 @ 88 Hz
        ///     5        640x480 @ 60 Hz
        ///     4        640x480 @ 67 Hz
        ///     3        640x480 @ 72 Hz
        ///     2        640x480 @ 75 Hz
        ///     1        800x600 @ 56 Hz
        ///     0        800x600 @ 60 Hz
        /// </returns>
        public static string EstablishedTimingI(int nBitNumber)
        {
            // Bit numbers outside 0-7 return an empty string.
            string EstablishedTimingI = string.Empty;
            switch (nBitNumber)
            {
                case 7:
                    {
						EstablishedTimingI = "720 x 400 @ 70Hz (IBM, VGA)";
                        break;
                    }
                case 6:
                    {
						EstablishedTimingI = "720 x 400 @ 88Hz (IBM, XGA2)";
                        break;
                    }
                case 5:
                    {
                        EstablishedTimingI = "640 x 480 @ 60Hz (IBM, VGA)";
                        break;
                    }
                case 4:
                    {
						EstablishedTimingI = "640 x 480 @ 67Hz (Apple, Mac II)";
                        break;
                    }
                case 3:
                    {
                        EstablishedTimingI = "640 x 480 @ 72Hz (VESA)";
                        break;
                    }
                case 2:
                    {
                        EstablishedTimingI = "640 x 480 @ 75Hz (VESA)";
                        break;
                    }
                case 1:
                    {
                        EstablishedTimingI = "800 x 600 @ 56Hz (VESA)";
                        break;
                    }
                case 0:
                    {
                        EstablishedTimingI = "800 x 600 @ 60Hz (VESA)";
                        break;
                    }
                default:
                    {
                        EstablishedTimingI = string.Empty;
                        break;
                    }
            }
            return EstablishedTimingI;
        }

        /// <summary>
        /// Returns the timing information for an item.
        /// </summary>
        /// <param name="nBitNumber"></param>
        /// <returns>
        /// Established Timings II
        ///  Bit        
        /// Number        Table         Item
        ///-----------------------------------
        ///    7           800x600     800x600 @ 72 Hz
        ///    6           800x600     800x600 @ 75 Hz
        ///    5           832x624     832x624 @ 75 Hz
        ///    4          1024x768    1024x768 @ 87 Hz(I)
        ///    3          1024x768    1024x768 @ 60 Hz
        ///    2          1024x768    1024x768 @ 70 Hz
        ///    1          1024x768    1024x768 @ 75 Hz
        ///    0         1280x1024    1280x1024 @ 75 Hz
        /// </returns>
        public static string EstablishedTimingII(int nBitNumber)
        {
            string EstablishedTimingII = string.Empty;
            switch (nBitNumber)
            {
                case 7:
                    {
                        EstablishedTimingII = "800 x 600 @ 72Hz (VESA)";
                        break;
                    }
                case 6:
                    {
                        EstablishedTimingII = "800 x 600 @ 75Hz (VESA)";
                        break;
                    }
                case 5:
                    {
						EstablishedTimingII = "832 x 624 @ 75Hz (Apple, Mac II)";
                        break;
                    }
                case 4:
                    {
						EstablishedTimingII = "1024 x 768 @ 87Hz(I) (IBM)";
                        break;
                    }
                case 3:
                    {
						EstablishedTimingII = "1024 x 768 @ 60Hz (VESA)";
                        break;
                    }
                case 2:
                    {
						EstablishedTimingII = "1024 x 768 @ 70Hz(VESA)";
                        break;
                    }
                case 1:
                    {
						EstablishedTimingII = "1024 x 768 @ 75Hz (VESA)";
                        break;
                    }
                case 0:
                    {
						EstablishedTimingII = "1280 x 1024 @ 75Hz (VESA)";
                        break;
                    }
                default:
                    {
                        EstablishedTimingII = string.Empty;
                        break;
                    }
            }
            return EstablishedTimingII;
        }

        /// <summary>
        /// Returns the manufacturer timing information for an item.
        /// </summary>
        /// <param name="nBitNumber"></param>
        /// <returns>
        /// Manufacturer's Timings
        ///  Bit        
        /// Number        Table         Item
        ///-----------------------------------
        ///    7          1152x870    1152x870 @ 75 Hz 
        /// </returns>
        public static string EstablishedManufacturerTiming(int nBitNumber)
        {
            string EstablishedManufacturerTiming = string.Empty;
            switch (nBitNumber)
            {
                // Only bit 7 is named here; any other bit returns an empty string.
                case 7:
                    {
                        EstablishedManufacturerTiming = "1152 x 870 @ 75Hz (Apple, Mac II)";
                        break;
                    }
                default:
                    {
                        EstablishedManufacturerTiming = string.Empty;
                        break;
                    }
            }
            return EstablishedManufacturerTiming;
        }
    }
}
