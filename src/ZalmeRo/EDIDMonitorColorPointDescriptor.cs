/*
 * Builds a monitor descriptor that holds two color points, each an EDIDColorPoint over five bytes
 * at nBeginOffset + 5 and nBeginOffset + 10. SetSelectedInfo turns a clicked cell into a field
 * label and a "Color Point n" parent label. UpdateSelectedInfo handles three cases: it highlights
 * the whole list, highlights one point found from the trailing digits of the display name, or
 * passes the event to the point named by the parent's trailing digits. CreateBlock must run first,
 * because both selection methods read the list it builds.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace ZalmeRo
{
    [TypeConverter(typeof(PropertySorter))]
    public class EDIDMonitorColorPointDescriptor : EDIDMonitorDescriptor
    {
        #region Fields

        public const string strCategoryColorPoints = "Color Points";
        public const string strDisplayNameColorPoints = "Color Points";

        /// <summary>
        /// Filled with exactly two EDIDColorPoint objects by CreateBlock; the grid reads it through
        /// ColorPointList.
        /// </summary>
        private UserCollection mEDIDColorPointList;
        #endregion


        public EDIDMonitorColorPointDescriptor()
        {
        }

        public void CreateBlock(byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber)
        {
            base.CreateBlock(EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber);

            // A new list is made on every call, so calling again replaces the points instead of
            // adding to them.
            this.mEDIDColorPointList = new UserCollection();

            // first two color points
            for (int nPairOffset = 1; nPairOffset <= 2; nPairOffset++)
            {
                EDIDColorPoint edidColorPoint = new EDIDColorPoint();
                edidColorPoint.CreateBlock(EDIDBufferSource, nBeginOffset + nPairOffset * 5, EDIDColorPoint.BLOCK_SIZE_5_BYTES, nBlockNumber);

                // Numbered 1 and 2, matching the "Color Point n" labels and the nIndex - 1 lookups
                // below.
                edidColorPoint.DescriptorNumber = nPairOffset;

                this.mEDIDColorPointList.Add(edidColorPoint);
            }
        }

        public override void SetSelectedInfo(SelectedInfo selectedInfo)
        {
            base.SetSelectedInfo(selectedInfo);

            // Offset from the first point's start. Example: a cell 7 past BeginOffset +
            // DESCRIPTOR_HEADER_SIZE_5_BYTES gives nOffset 7, so index 1 and remainder 2, which is
            // White X of Color Point 2.
            int nOffset = selectedInfo.SelectedCellNumber - this.BeginOffset - DESCRIPTOR_HEADER_SIZE_5_BYTES;
            // The padding after the last point also keeps the base labels.
            if (nOffset >= 0 && nOffset < EDIDColorPoint.BLOCK_SIZE_5_BYTES * this.mEDIDColorPointList.Count)
            {
                int nIndex = nOffset / EDIDColorPoint.BLOCK_SIZE_5_BYTES;

                // The remainder picks the field within a point. Remainders 1 and 2 both mean White
                // X, as in EDIDColorPoint's highlighting.
                if ((nOffset % EDIDColorPoint.BLOCK_SIZE_5_BYTES) == 0)
                {
                    this.SelectedInfo.SelectedLabel = EDIDColorPoint.strDisplayNameWhitePointIndex;
                    this.SelectedInfo.SelectedParentLabel = String.Format("Color Point {0}", nIndex + 1);
                }
                if (((nOffset % EDIDColorPoint.BLOCK_SIZE_5_BYTES) == 1) || ((nOffset % EDIDColorPoint.BLOCK_SIZE_5_BYTES) == 2))
                {
                    this.SelectedInfo.SelectedLabel = EDIDColorPoint.strDisplayNameWhiteX;
                    this.SelectedInfo.SelectedParentLabel = String.Format("Color Point {0}", nIndex + 1);
                }
                if ((nOffset % EDIDColorPoint.BLOCK_SIZE_5_BYTES) == 3)
                {
                    this.SelectedInfo.SelectedLabel = EDIDColorPoint.strDisplayNameWhiteY;
                    this.SelectedInfo.SelectedParentLabel = String.Format("Color Point {0}", nIndex + 1);
                }
                if ((nOffset % EDIDColorPoint.BLOCK_SIZE_5_BYTES) == 4)
                {
                    this.SelectedInfo.SelectedLabel = EDIDColorPoint.strDisplayNameGamma;
                    this.SelectedInfo.SelectedParentLabel = String.Format("Color Point {0}", nIndex + 1);
                }
            }
        }

        public override void UpdateSelectedInfo(SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e)
        {
            base.UpdateSelectedInfo(selectedInfo, e);

            int nIndex = 0;
            string sDisplayName = this.GetDisplayName(e);
            
            // color point tag
            if (this.FindDisplayName(e, strDisplayNameColorPoints))
            {
                this.UpdateSelectedCells(this.BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES, EDIDColorPoint.BLOCK_SIZE_5_BYTES * this.mEDIDColorPointList.Count);
            }

            // cell
            if (!string.IsNullOrEmpty(sDisplayName) && int.TryParse(sDisplayName.Substring(sDisplayName.Length - 2, 2), out nIndex))
            {
                // Example: nIndex 2 highlights five cells starting at BeginOffset +
                // DESCRIPTOR_HEADER_SIZE_5_BYTES + 5.
                this.UpdateSelectedCells(this.BeginOffset + DESCRIPTOR_HEADER_SIZE_5_BYTES + (nIndex - 1) * EDIDColorPoint.BLOCK_SIZE_5_BYTES, EDIDColorPoint.BLOCK_SIZE_5_BYTES);
            }
            // color points
            else
            {
                string sParentDispName = this.GetParentDisplayName(e);
                // A field row such as "White X" does not end in digits, so its parent's name picks
                // the point, which then highlights its own cells.
                if (!string.IsNullOrEmpty(sParentDispName) && int.TryParse(sParentDispName.Substring(sParentDispName.Length - 2, 2), out nIndex))
                {
                    EDIDColorPoint edidColorPoint = (EDIDColorPoint)this.mEDIDColorPointList[nIndex - 1];
                    if (edidColorPoint != null)
                    {
                        edidColorPoint.UpdateSelectedInfo(selectedInfo, e);
                    }
                }
            }
        }

        #region Properties

        [Browsable(true)]
        [PropertyOrder(4)]
        [Category(EDIDMonitorDescriptor.strMonitorDescriptorCategory)]
        [DisplayName(strDisplayNameColorPoints)]
        [Editor(typeof(ActionsEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(UserCollectionConverter))]
        [XmlElement]
        public UserCollection ColorPointList
        {
            // Replacing the list also changes what the selection methods index into.
            get { return this.mEDIDColorPointList; }
            set { this.mEDIDColorPointList = value; }
        }

        #endregion

    }
}
