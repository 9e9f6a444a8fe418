/*
 * Holds one display timing as raw horizontal and vertical parameters and derives the values a
 * timing is usually quoted by. These are totals, porches, sync start and end positions, line and
 * frame rates, a mode name, an aspect-ratio label and an X-style modeline. Callers fill it through
 * SetGeneralParameters, SetHParameters, SetVParameters and SetImageSizeParameters in any order.
 * Every derived property is computed on each read, so it reflects whatever was set last. For
 * interlaced timings the stored vertical values count per field and are doubled where the modeline
 * and mode name need full-frame figures.
 */
using System;
using System.Xml.Serialization;

namespace ZalmeRo
{
    public class VideoTiming
    {
        /// <summary>
        /// Each constant is the ratio cut to two decimals, slightly below the true value, so an
        /// exact 16:9 panel (1.777...) still passes the 1.77 test. AspectRatioString checks these
        /// constants from largest to smallest.
        /// </summary>
        public const float AspectRatio16x9 = 1.77f;
        public const float AspectRatio5x3  = 1.66f;
        public const float AspectRatio16x10 = 1.60f;
        public const float AspectRatio15x10 = 1.50f;
        public const float AspectRatio4x3 = 1.33f;
        public const float AspectRatio5x4 = 1.25f;

        /// <summary>
        /// With the clock in megahertz, HFrequency's factor of 1,000 gives kilohertz and
        /// VFrequency's factor of 1,000,000 gives hertz.
        /// </summary>
        private float mPixelClock = 0;
        private int mHActivePixel = 0;
        private int mHBlanking = 0;
        private int mHSyncOffset = 0;
        private int mHSyncPulse = 0;

        private int mVActiveLine = 0;
        private int mVBlanking = 0;
        private int mVSyncOffset = 0;
        private int mVSyncPulse = 0;
        /// <summary>
        /// Only the ratio of the two image sizes is used, so their unit does not matter.
        /// </summary>
        private int mVImageSize = 0;
        private int mHImageSize = 0;
        InterlacedMode mInterlacedMode;

        private HorizontalPolarity mHPolarity;
        private VerticalPolarity mVPolarity;

        public VideoTiming()
        {
        }
        /// <summary>
        /// The clock and interlace flag feed the frequency, mode name and modeline values; neither
        /// is checked.
        /// </summary>
        public void SetGeneralParameters(float nPixelClock, InterlacedMode interlacedMode)
        {
            mPixelClock = nPixelClock;
            mInterlacedMode = interlacedMode;
        }
        public void SetImageSizeParameters(int nHImageSize, int nVImageSize)
        {
            mHImageSize = nHImageSize;
            mVImageSize = nVImageSize;
        }
        public void SetHParameters(int nHActivePixel, int nHBlanking, int nHSyncOffset, int nHSyncPulse, HorizontalPolarity nHPolarity)
        {
            mHActivePixel = nHActivePixel;
            mHBlanking = nHBlanking;
            mHSyncOffset = nHSyncOffset;
            mHSyncPulse = nHSyncPulse;
            mHPolarity = nHPolarity;
        }

        public void SetVParameters(int nVActiveLine, int nVBlanking, int nVSyncOffset, int nVSyncPulse, VerticalPolarity nVPolarity)
        {
            mVActiveLine = nVActiveLine;
            mVBlanking = nVBlanking;
            mVSyncOffset = nVSyncOffset;
            mVSyncPulse = nVSyncPulse;
            mVPolarity = nVPolarity;
        }

        public int HFrequency
        {
            get
            {
                int nFreq = 0;
                if (this.HTotal != 0)
                {
                    // Truncates rather than rounds: 148.5 * 1000 / 2200 = 67.5 gives 67. A zero
                    // HTotal returns 0 instead of dividing by zero.
                    nFreq = (int)((this.PixelClock * 1000) / this.HTotal);
                }
                return nFreq;
            }
        }

        public int VFrequency
        {
            get
            {
                int nFreq = 0;
                if ((this.VTotal != 0) && (this.HTotal != 0))
                {
                    // Rounded to the nearest whole number. It uses VTotal, the per-field count, so
                    // for interlaced timings this is the field rate: 74.25 MHz over an HTotal of
                    // 2200 and a VTotal of 562 gives 60.05, shown as 60.
                    double dFreq = this.PixelClock * 1000000 / this.VTotal / this.HTotal;
                    nFreq = (int)(Math.Round(dFreq));

                }
                return nFreq;
            }
        }

        public int HImageSize
        {
            get
            {
                return this.mHImageSize;
            }
            set
            {
                this.mHImageSize = value;
            }
        }

        public int VImageSize
        {
            get
            {
                return this.mVImageSize;
            }
            set
            {
                this.mVImageSize = value;
            }
        }

        /// <summary>
        /// Gives full-frame active lines: 540 per field when interlaced becomes 1080.
        /// </summary>
        public int VDisp
        {
            get
            {
                int nVDisp = this.mVActiveLine;
                if (this.InterlacedMode == InterlacedMode.Yes)
                {
                    nVDisp = 2 * this.mVActiveLine;
                }
                return nVDisp;
            }
        }

        public string DescriptorHeadline
        {
            get
            {


                // For example "1920x1080 @ 60Hz". For interlaced timings the name ends in "i" and
                // the rate is the field rate.
                string strHeadline = String.Format("{0} @ {1}Hz", this.ModeName, this.VFrequency);
                return strHeadline;
            }

        }

        public string AspectRatioString
        {
            get
            {
                string strAspect = string.Empty;
                float fAspectRatio = 0;
                // A zero vertical size gives an empty label, which also avoids dividing by zero.
                if (this.VImageSize != 0)
                {
                    // Example: 480 by 270 gives 1.777, at or above 1.77, so 16:9. 400 by 300 gives
                    // 1.333 and first passes the 4:3 test. Any ratio below 1.25 gets an empty
                    // label.
                    fAspectRatio = (float)this.HImageSize / this.VImageSize;
                    if ((fAspectRatio - AspectRatio16x9) >= 0)
                    {
                        strAspect = string.Format("{0}", "16:9 Apsect Ratio");
                    }
                    else if ((fAspectRatio - AspectRatio5x3) >= 0)
                    {
                        strAspect = string.Format("{0}", "5:3 Apsect Ratio");
                    }
                    else if ((fAspectRatio - AspectRatio16x10) >= 0)
                    {
                        strAspect = string.Format("{0}", "16:10 Apsect Ratio");
                    }
                    else if ((fAspectRatio - AspectRatio15x10) >= 0)
                    {
                        strAspect = string.Format("{0}", "15:10 Apsect Ratio");
                    }
                    else if ((fAspectRatio - AspectRatio4x3) >= 0)
                    {
                        strAspect = string.Format("{0}", "4:3 Apsect Ratio");
                    }
                    else if ((fAspectRatio - AspectRatio5x4) >= 0)
                    {
                        strAspect = string.Format("{0}", "5:4 Apsect Ratio");
                    }
                    else
                    {
                        strAspect = string.Empty;
                    }

                }
                else
                {
                    strAspect = string.Empty;
                }
                return strAspect;
            }
        }

        public InterlacedMode InterlacedMode
        {
            get
            {
                return this.mInterlacedMode;
            }
            set
            {
                this.mInterlacedMode = value;
            }
        }

        public bool IsInterlacedMode
        {
            get
            {
                return (this.mInterlacedMode == InterlacedMode.Yes);
            }
        }

        public string InterlacedModeString()
        {
            string strInterlaced = string.Empty;
            if (this.IsInterlacedMode)
            {
                strInterlaced = "Interlace";
            }           
            return strInterlaced;
        }

        /// <summary>
        /// Any polarity other than Positive is written as negative. The result is, for example,
        /// "+hsync -vsync", or "interlace +hsync -vsync" for interlaced timings.
        /// </summary>
        private string ModelineFlag()
        {
            string strModeFlag = string.Empty;
            string HSync = string.Empty;
            string VSync = string.Empty;

            if (this.VPolarity == VerticalPolarity.Positive)
            {
                VSync = "+vsync";
            }
            else
            {
                VSync = "-vsync";
            }
   

            if (this.HPolarity == HorizontalPolarity.Positive)
            {
                HSync = "+hsync";
            }
            else
            {
                HSync = "-hsync";
            }

            if(this.InterlacedMode == InterlacedMode.Yes)
            {
                strModeFlag = string.Format ("interlace {0} {1}", HSync, VSync);
            }
            else
            {
                strModeFlag = string.Format ("{0} {1}", HSync, VSync);
            }

            return strModeFlag;
        }

        public string ModeName
        {
            get
            {
                string strModeName = string.Empty;
                if (this.InterlacedMode == InterlacedMode.Yes)
                {
                    // The name shows full-frame lines, so 1920 by 540 per field reads
                    // "1920x1080i".
                    strModeName = String.Format("{0}x{1}i", this.HActivePixel, 2 * this.VActiveLine);
                }
                else
                {
                    strModeName = String.Format("{0}x{1}", this.HActivePixel, this.VActiveLine);
                }
                return strModeName;
            }
        }

        public HorizontalPolarity HPolarity
        {
            get
            {
                return this.mHPolarity;
            }
            set
            {
                this.mHPolarity = value;
            }
        }

        public VerticalPolarity VPolarity
        {
            get
            {
                return this.mVPolarity;
            }
            set
            {
                this.mVPolarity = value;
            }
        }

        public int HSyncOffset
        {
            get
            {
                return this.mHSyncOffset;
            }
            set
            {
                this.mHSyncOffset = value;
            }
        }

        public int HSyncPulse
        {
            get
            {
                return this.mHSyncPulse;
            }
            set
            {
                this.mHSyncPulse = value;
            }
        }

        public int HBlanking
        {
            get
            {
                return this.mHBlanking;
            }
            set
            {
                this.mHBlanking = value;
            }
        }

        /// <summary>
        /// The sync offset is the front porch, so both properties return the same value.
        /// </summary>
        public int HFrontPorch
        {
            get
            {
                return this.mHSyncOffset;
            }
        }

        public int HBackPorch
        {

            get
            {
                // Returns whatever blanking is left after the front porch and the sync pulse: an
                // HBlanking of 280, a sync of 44 and an offset of 88 give 280 - 44 - 88 = 148.
                return this.mHBlanking - this.mHSyncPulse - this.HFrontPorch;
            }
        }

        public int VSyncOffset
        {
            get
            {
                return this.mVSyncOffset;
            }
            set
            {
                this.mVSyncOffset = value;

            }
        }

        public int VSyncPulse
        {
            get
            {
                return this.mVSyncPulse;
            }
            set
            {
                this.mVSyncPulse = value;
            }
        }

        public int VBlanking
        {
            get
            {
                return this.mVBlanking;
            }
            set
            {
                this.mVBlanking = value;
            }
        }

        public int VFrontPorch
        {
            get
            {
                return this.mVSyncOffset;
            }
        }

        public int VBackPorch
        {
            get
            {
                // Follows the same rule: a VBlanking of 45, a pulse of 5 and an offset of 4 give
                // 36.
                return this.mVBlanking - this.mVSyncPulse - this.VFrontPorch;
            }
        }

        public float PixelClock
        {
            get
            {
                return this.mPixelClock;
            }
            set
            {
                mPixelClock = value;
            }
        }

        public int HActivePixel
        {
            get
            {
                return this.mHActivePixel;
            }
            set
            {
                mHActivePixel = value;
            }
        }

        public int HSyncStart
        {
            get
            {
                // Example: 1920 active pixels plus a front porch of 88 give 2008. HSyncEnd adds
                // the 44 pulse for 2052, and HTotal is 1920 + 280 = 2200.
                return this.HActivePixel + this.HFrontPorch;
            }
        }

        public int HSyncEnd
        {
            get
            {
                return this.HActivePixel + this.HFrontPorch + this.HSyncPulse;
            }
        }

        public int HTotal
        {
            get
            {
                return this.HActivePixel + this.HBlanking;
            }
        }

        public int VActiveLine
        {
            get
            {
                return this.mVActiveLine;
            }
            set
            {
                this.mVActiveLine = value;
            }
        }

        public int VSyncStart
        {
            get
            {
                // Progressive: 1080 + 4 = 1084. Interlaced doubles both per-field figures, so 540
                // lines with an offset of 2 also give 1084.
                int nVSyncStart = this.VActiveLine + this.VFrontPorch;
                if (this.IsInterlacedMode)
                {
                    nVSyncStart = 2 * this.VActiveLine + 2 * this.VFrontPorch;
                }
                return nVSyncStart;
            }
        }

        public int VSyncEnd
        {
            get
            {
                int nVSyncEnd = this.VSyncStart + this.VSyncPulse;
                if (this.IsInterlacedMode)
                {
                    // Interlaced also doubles the pulse: 1084 + 2 * 5 = 1094.
                    nVSyncEnd = this.VSyncStart + 2*this.VSyncPulse;
                }
                return nVSyncEnd;
            }
        }

        public int VTotal
        {
            get
            {
                // A per-field total, used by VFrequency; the modeline uses VDispTotal instead.
                int nVTotal = this.VActiveLine + this.VBlanking;
                return nVTotal;
            }
        }

        public int VDispTotal
        {
            get
            {
                int nVDispTotal = this.VActiveLine + this.VBlanking;
                if (this.IsInterlacedMode)
                {
                    // 540 + 22 lines per field gives 2 * 562 = 1124.
                    nVDispTotal = 2 *(this.VActiveLine + this.VBlanking);
                }
                return nVDispTotal;
            }
        }

        public string Modeline
        {
            get
            {
                // Assembles the fields in X modeline order: name, dot clock, four horizontal
                // positions, four vertical positions, then flags. The vertical values come from
                // the full-frame VDisp, VSyncStart, VSyncEnd and VDispTotal. For 1080p at 148.5
                // MHz with the figures above, the result is "1920x1080" 148.500 1920 2008 2052
                // 2200 1080 1084 1089 1125 +hsync +vsync.
                string strModeline = string.Empty;
                int hDisp = this.HActivePixel;
                int hSyncStart = this.HSyncStart;
                int hSyncEnd = this.HSyncEnd;
                int hTotal = this.HTotal;
                int vDisp = this.VDisp;
                int vSyncStart = this.VSyncStart;
                int vSyncEnd = this.VSyncEnd;
                int vTotal = this.VDispTotal;
                string strModeName = String.Format("\"{0}\"", this.ModeName);
                // Prints the dot clock with three decimals, so 148.5 becomes 148.500.
                string strDotClock = string.Format("{0:F3}", this.PixelClock);
                string strModelineFlag = string.Format("{0}", this.ModelineFlag());
                strModeline = String.Format("{0}", strModeName);
                strModeline+=String.Format(" {0}", strDotClock);
                strModeline+= String.Format(" {0}", hDisp);
                strModeline+=String.Format(" {0}", hSyncStart);
                strModeline+=String.Format(" {0}", hSyncEnd);
                strModeline+=String.Format(" {0}", hTotal);
                strModeline+=String.Format(" {0}", vDisp);
                strModeline+=String.Format(" {0}", vSyncStart);
                strModeline+=String.Format(" {0}", vSyncEnd);
                strModeline+=String.Format(" {0}", vTotal);
                strModeline+=String.Format(" {0}", strModelineFlag);
                return strModeline;
            }
        }

        public string HPolaritySign
        {
            get
            {
                // Any polarity other than Positive yields "-"; the other three polarity texts
                // follow the same rule.
                string strSign = "-";
                if (this.mHPolarity == HorizontalPolarity.Positive)
                {
                    strSign = "+";
                }
                return strSign;
            }
        }

        public string HPolarityString
        {
            get
            {
                string strSign = "Negative";
                if (this.mHPolarity == HorizontalPolarity.Positive)
                {
                    strSign = "Positive";
                }
                return strSign;
            }
        }

        public string VPolarityString
        {
            get
            {
                string strSign = "Negative";
                if (this.mVPolarity == VerticalPolarity.Positive)
                {
                    strSign = "Positive";
                }
                return strSign;
            }
        }

        public string VPolaritySign
        {
            get
            {
                string strSign = "-";
                if (this.mVPolarity == VerticalPolarity.Positive)
                {
                    strSign = "+";
                }
                return strSign;
            }
        }
    }
}
