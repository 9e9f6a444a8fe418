/*
 * Decodes one byte of a CEA video data block into a short video descriptor. CreateBlock lets the
 * base segment take its slice of the EDID buffer, then splits the first byte into a native flag
 * (bit 7) and a 7-bit video identification code. It turns that code into readable text through the
 * GetVideoDescription table. The values are shown read-only in a property grid, where the setters
 * ignore edits, and UpdateSelectedInfo highlights the one source byte whenever any of the three
 * fields is picked. CEAVideoDataBlock creates one such descriptor for each payload byte.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
// Project Specific
namespace ZalmeRo
{
    //****************************************
    [TypeConverter(typeof(PropertySorter))]
    public class CEAShortVideoDescriptor : EDIDSegment
    {
        //****************************************
        #region Constants

        //****************************************
        public const int BLOCK_SIZE_1_BYTE = 1;
        /// <summary>
        /// Category name used in the Category attributes of the properties below.
        /// </summary>
        public const string strCategory = "Video Descriptor";
        /// <summary>
        /// These three names must match the DisplayName attributes on the properties below, because
        /// UpdateSelectedInfo finds the picked grid item by comparing against them.
        /// CEAVideoDataBlock also uses strNative as the label for a selected payload cell.
        /// </summary>
        public const string strNative = "Native";
        public const string strVideoIdentificationCode = "Video Identification Code";
        public const string strVideoDescriptorFormat = "Video Descriptor Format";

        #endregion // Constants

        //****************************************
        #region Private Members

        //****************************************
        private byte mNative;
        /// <summary>
        /// Low seven bits of the descriptor byte, so 0 to 127 after CreateBlock; mNative holds bit
        /// 7 as 0 or 1.
        /// </summary>
        private byte mVideoIDCode;
        /// <summary>
        /// Looked up from mVideoIDCode once, during CreateBlock; nothing refreshes it later.
        /// </summary>
        private string mVideoDescription;

        #endregion // Private Members

        #region Constructors

        //****************************************
        public CEAShortVideoDescriptor()
        {
        }

        //****************************************
        public CEAShortVideoDescriptor(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // Builds the descriptor straight from the buffer. The parameterless constructor leaves
            // every field at its default until CreateBlock is called.
            CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
        }

        #endregion // Constructors

        //****************************************
        #region Methods

        //****************************************
        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            // The base call must run first, since GetByte reads from the segment it sets up.
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);
            // Shifting right by 7 keeps only the top bit. Example: 0x90 (1001 0000) gives Native
            // 1, and 0x10 gives 0.
            mNative = (byte)((GetByte(0) >> 7));
            // Masking with 0x7F drops the native bit. Example: 0x90 & 0x7F = 0x10, which is code
            // 16, and the table below names code 16 1920x1080p at 59.94/60Hz.
            mVideoIDCode = (byte)(GetByte(0) & 0x7F);
            // Because the code is masked first, only 0 to 127 reach the lookup from here, and 65
            // to 127 give the reserved text.
            mVideoDescription = GetVideoDescription(mVideoIDCode);
        }

        //****************************************
        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);
            // Native, code and format all come from the same single byte, so each of the three
            // branches highlights the one cell at BeginOffset.
            if (FindDisplayName(e, strNative))
            {
                UpdateSelectedCells(this.BeginOffset, 1);
            }
            else if (FindDisplayName(e, strVideoIdentificationCode))
            {
                UpdateSelectedCells(this.BeginOffset, 1);
            }
            else if (FindDisplayName(e, strVideoDescriptorFormat))
            {
                UpdateSelectedCells(this.BeginOffset, 1);
            }
        }

        //****************************************
        public override string ToString()
        {
            // Returns an empty string, so the readable text of a descriptor comes from
            // VideoDescription or VideoDescriptorFormatModeline, not from ToString.
            string strOut = String.Empty;
            return strOut;
        }

        //****************************************
        public string GetVideoDescription(byte nVIC)
        {
            // Maps a code to a fixed text. 0 gives the no-code text, 1 to 64 have their own
            // entries, and any other value falls to the default case. The result is never empty.
            string strDescription = String.Empty;
            switch (nVIC)
            {
                case 0:
                    strDescription = "No Video Identification Code Available";
                    break;
                // Codes 1 to 16 are formats at 59.94/60Hz. Most resolutions appear twice, once
                // with 4:3 and once with 16:9 in the bracketed aspect and pixel ratios.
                case 1:
                    strDescription = "640x480p @ 59.94/60Hz - EDTV (4:3, 1:1)";
                    break;
                case 2:
                    strDescription = "720x480p @ 59.94/60Hz - EDTV (4:3, 8:9)";
                    break;
                case 3:
                    strDescription = "720x480p @ 59.94/60Hz - EDTV (16:9, 32:27)";
                    break;
                case 4:
                    strDescription = "1280x720p @ 59.94/60Hz - HDTV (16:9, 1:1)";
                    break;
                case 5:
                    strDescription = "1920x1080i @ 59.94/60Hz - HDTV (16:9, 1:1)";
                    break;
                case 6:
                    strDescription = "720(1440)x480i @ 59.94/60Hz - SDTV (4:3, 8:9)";
                    break;
                case 7:
                    strDescription = "720(1440)x480i @ 59.94/60Hz - SDTV (16:9, 32:27)";
                    break;
                case 8:
                    strDescription = "720(1440)x240p @ 59.94/60Hz - EDTV (4:3, 4:9)";
                    break;
                case 9:
                    strDescription = "720(1440)x240p @ 59.94/60Hz (16:9, 16:27)";
                    break;
                case 10:
                    strDescription = "2880x480i @ 59.94/60Hz (4:3, 2:9–20:9²)";
                    break;
                case 11:
                    strDescription = "2880x480i @ 59.94/60Hz (16:9, 8:27-80:27² )";
                    break;
                case 12:
                    strDescription = "2880x240p @ 59.94/60Hz (4:3, 1:9-10:9² )";
                    break;
                case 13:
                    strDescription = "2880x240p @ 59.94/60Hz (16:9, 4:27-40:27² )";
                    break;
                case 14:
                    strDescription = "1440x480p @ 59.94/60Hz (4:3, 4:9 or 8:9³ )";
                    break;
                case 15:
                    strDescription = "1440x480p @ 59.94/60Hz (16:9, 16:27 or 32:27³ )";
                    break;
                case 16:
                    strDescription = "1920x1080p @ 59.94/60Hz - HDTV (16:9, 1:1)";
                    break;
                // Codes 17 to 31 are the 50Hz counterparts of codes 2 to 16, in the same order;
                // for example, 20 is the 50Hz form of 5.
                case 17:
                    strDescription = "720x576p @ 50Hz - EDTV (4:3, 16:15)";
                    break;
                case 18:
                    strDescription = "720x576p @ 50Hz - EDTV (16:9, 64:45)";
                    break;
                case 19:
                    strDescription = "1280x720p  @ 50Hz - HDTV  (16:9, 1:1)";
                    break;
                case 20:
                    strDescription = "1920x1080i @ 50Hz - HDTV (16:9, 1:1)";
                    break;
                case 21:
                    strDescription = "720(1440)x576i @ 50Hz - SDTV (4:3, 16:15)";
                    break;
                case 22:
                    strDescription = "720(1440)x576i @ 50Hz - SDTV (16:9, 64:45)";
                    break;
                case 23:
                    strDescription = "720(1440)x288p @ 50Hz (4:3, 8:15)";
                    break;
                case 24:
                    strDescription = "720(1440)x288p @ 50Hz (16:9, 32:45)";
                    break;
                case 25:
                    strDescription = "2880x576i @ 50Hz (4:3, 2:15 – 20:15² )";
                    break;
                case 26:
                    strDescription = "2880x576i @ 50Hz (16:9, 16:45-160:45² )";
                    break;
                case 27:
                    strDescription = "2880x288p @ 50Hz (4:3, 1:1510:15² )";
                    break;
                case 28:
                    strDescription = "2880x288p @ 50Hz (16:9, 8:45–80:45² )";
                    break;
                case 29:
                    strDescription = "1440x576p @ 50Hz (4:3, 8:45 or 16:15³ )";
                    break;
                case 30:
                    strDescription = "1440x576p @ 50Hz (16:9, 32:45 or 64:45³ ))";
                    break;
                case 31:
                    strDescription = "1920x1080p @ 50Hz - HDTV (16:9, 1:1)";
                    break;
                // Codes 32 to 34 are 1920x1080p at the lower 24, 25 and 30Hz rates.
                case 32:
                    strDescription = "1920x1080p @ 23.97/24Hz - HDTV(16:9, 1:1)";
                    break;
                case 33:
                    strDescription = "1920x1080p @ 25Hz - HDTV (16:9, 1:1";
                    break;
                case 34:
                    strDescription = "1920x1080p @ 29.97/30Hz - HDTV(16:9, 1:1)";
                    break;
                // Codes 35 to 38 are 2880-wide progressive formats at 60Hz (35, 36) and 50Hz (37,
                // 38).
                case 35:
                    strDescription = "2880x480p @ 59.94Hz/60Hz (4:3, 2:9, 4:9, or 8:9´ )";
                    break;
                case 36:
                    strDescription = "2880x480p @ 59.94Hz/60Hz (16:9, 8:27, 16:27, or 32:27´ )";
                    break;
                case 37:
                    strDescription = "2880x576p @ 50Hz (4:3, 4:15, 8:15, or 16:15´ )";
                    break;
                case 38:
                    strDescription = "2880x576p @ 50Hz (16:9, 16:45, 32:45, or 64:45´)";
                    break;
                case 39:
                    strDescription = "1920x1080i (1250 total) - HDTV 50Hz (16:9, 1:1)";
                    break;
                // Codes 40 to 45 are 100Hz forms of the 50Hz formats.
                case 40:
                    strDescription = "1920x1080i 100Hz (16:9, 1:1)";
                    break;
                case 41:
                    strDescription = "1280x720p 100Hz (16:9, 1:1)";
                    break;
                case 42:
                    strDescription = "720x576p 100Hz (4:3, 16:15)";
                    break;
                case 43:
                    strDescription = "720x576p 100Hz (16:9, 64:45)";
                    break;
                case 44:
                    strDescription = "720(1440)x576i 100Hz (4:3, 16:15)";
                    break;
                case 45:
                    strDescription = "720(1440)x576i 100Hz (16:9 64:45)";
                    break;
                // Codes 46 to 51 are 119.88/120Hz forms of the 60Hz formats.
                case 46:
                    strDescription = "1920x1080i 119.88/120Hz (16:9, 1:1)";
                    break;
                case 47:
                    strDescription = "1280x720p 119.88/120Hz (16:9, 1:1)";
                    break;
                case 48:
                    strDescription = "720x480p 119.88/120Hz (4:3, 8:9)";
                    break;
                case 49:
                    strDescription = "720x480p 119.88/120Hz (16:9, 32:27)";
                    break;
                case 50:
                    strDescription = "720(1440)x480i 119.88/120Hz (4:3, 8:9)";
                    break;
                case 51:
                    strDescription = "720(1440)x480i 119.88/120Hz (16:9, 32:27)";
                    break;
                // Codes 52 to 55 run at 200Hz and 56 to 59 at 239.76/240Hz.
                case 52:
                    strDescription = "720x576p 200Hz (4:3, 16:15)";
                    break;
                case 53:
                    strDescription = "720x576p 200Hz (16:9, 64:45)";
                    break;
                case 54:
                    strDescription = "720(1440)x576i 200Hz (4:3, 16:15)";
                    break;
                case 55:
                    strDescription = "720(1440)x576i 200Hz (16:9, 64:45)";
                    break;
                case 56:
                    strDescription = "720x480p 239.76/240Hz (4:3, 8:9)";
                    break;
                case 57:
                    strDescription = "720x480p 239.76/240Hz (16:9, 32:27)";
                    break;
                case 58:
                    strDescription = "720(1440)x480i 239.76/240Hz (4:3, 8:9)";
                    break;
                case 59:
                    strDescription = "720(1440)x480i 239.76/240Hz (16:9, 32:27)";
                    break;
                // Codes 60 to 62 are 1280x720p at 24, 25 and 30Hz.
                case 60:
                    strDescription = "1280x720p 23.97Hz/24Hz - HDTV (16:9, 1:1)";
                    break;
                case 61:
                    strDescription = "1280x720p 25Hz - HDTV(16:9, 1:1)";
                    break;
                case 62:
                    strDescription = "1280x720p 29.97Hz/30Hz - HDTV(16:9, 1:1)";
                    break;
                // Codes 63 and 64 are the highest listed codes, 1920x1080p at 120Hz and 100Hz.
                case 63:
                    strDescription = "1920x1080p 119.88/120Hz (16:9, 1:1)";
                    break;
                case 64:
                    strDescription = "1920x1080p 100Hz (16:9 Aspect Ratio)";
                    break;
                // Code 65 and above, including any byte passed in directly.
                default:
                    strDescription = "Reserved for the Future";
                    break;
            }
            return strDescription;
        }

        //****************************************
        #endregion // Methods

        //****************************************
        #region Properties

        //****************************************
        [Browsable(false)]
        public string VideoDescriptorFormatModeline
        {
            // Builds the display text by adding " [Native]" to the description when bit 7 was set.
            // Example: byte 0x90 gives "1920x1080p @ 59.94/60Hz - HDTV (16:9, 1:1) [Native]",
            // while 0x10 gives the description alone.
            get
            {
                string strModelineFormat = string.Empty;
                if (this.Native == 1)
                {
                    strModelineFormat = string.Format("{0} {1}", this.VideoDescription, "[Native]");
                }
                else
                {
                    strModelineFormat = string.Format("{0}", this.VideoDescription);
                }
                return strModelineFormat;
            }

            set
            {
                // Do nothing since this is read only
            }
        }

        //****************************************
        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
        [DisplayName("Native")]
        [Browsable(true)]
        public byte Native
        {
            // 1 when bit 7 of the source byte is set, otherwise 0.
            get
            {
                return mNative;
            }
            set
            {
                // This member is read only and cannot be set
            }
        }

        //****************************************
        [Category(strCategory)]
        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
        [PropertyOrder(1)]
        [DisplayName("Video Identification Code")]
        [Browsable(true)]
        public byte VideoIDCode
        {
            // Always within 0 to 127, since the native bit is masked off.
            get
            {
                return mVideoIDCode;
            }
            set
            {
                // This member is read only and cannot be set
            }
        }


        //****************************************
        [DisplayName("Video Descriptor Format")]
        [TypeConverter(typeof(System.ComponentModel.ArrayConverter))]
        [Browsable(true)]
        [Category("Video Descriptor")]
        [PropertyOrder(2)]
        public string VideoDescription
        {
            // Null until CreateBlock runs; afterwards, the table text for VideoIDCode.
            get
            {
                return mVideoDescription;
            }
            set
            {
                // This member is read only and cannot be set
            }
        }

        #endregion // Properties
    }
}
