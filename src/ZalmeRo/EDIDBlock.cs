/*
 * EDIDBlock wraps one window of EDID bytes and keeps an ArrayList of EDIDSegment objects
 * describing its parts. Subclasses fill the list through AddEDIDSegment and
 * BuildEDIDDescriptorList. The latter reads fixed-size descriptor slots, classifies each through
 * EDIDMonitorDescriptor and adds a typed descriptor numbered by how many descriptors are already
 * listed. SetSelectedInfo routes a selected cell to the first segment containing it and remembers
 * that segment. The last byte of the raw data is treated as the checksum and compared with the
 * value CEAChecksum computes.
 */
namespace ZalmeRo {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Collections;
	/// <summary>Class <c>EDIDBlock</c>
	/// This class implements the 128-byte block in the EDID data.
	/// This class is the base block of the EDIDVesaBlock and EDIDExtensionBlock.
	/// </summary>
	/// <seealso cref="EDIDVesaBlock" />
	/// <seealso cref="EDIDExtensionBlock" />
	public class EDIDBlock : EDIDCell {

		public const int 	OFFSET_0x00 = 0;
		public const int 	BLOCK_SIZE_128_BYTES = 128;

		/// <summary>
		/// The segment that last contained a selected cell; it is not cleared when a later
		/// selection matches nothing.
		/// </summary>
		private EDIDSegment		mSelectedEDIDSegment;
		/// <summary>
		/// Segments in the order they were added, which is also the order SetSelectedInfo searches.
		/// The list is null after the parameterless constructor until a build method or
		/// IsBuildEDIDSegmentsReady creates it.
		/// </summary>
		private ArrayList		mEDIDSegmentList;
		private bool			mIsPreferredTimings;
		
		public EDIDBlock() {
		}
		
		public EDIDBlock( byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber ) {
			CreateBlock( EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber );
			// Creates an empty list; this constructor builds no segments itself.
			mEDIDSegmentList 		= new ArrayList();
		}
		public new void CreateBlock( byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber ) {
			base.CreateBlock( EDIDBufferSource, nBeginOffset, nBlockSize, nEDIDBlockNumber );
		}
		/// <summary>
		/// Labels the block "Blank" and gives it a single segment spanning all 128 bytes from
		/// offset 0.
		/// </summary>
		public void CreateBlankBlock( byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber ) {
			CreateBlock( EDIDBufferSource, nBeginOffset, nBlockSize, nEDIDBlockNumber );
			Tag 				= "Blank";
			Text				= string.Format( "Block {0} ( {1}) ", EDIDBlockNumber, Tag );
			BuildBlankEDIDSegments();
		}
		public bool IsBlankBlock{
			get {
				return EDID.IsBlankDataBlock( EDIDBuffer );
			}
		}
		public virtual bool IsPreferredTimings {
			get {
				return mIsPreferredTimings;
			}
			set {
				mIsPreferredTimings = value;
			}
		}
		public void BuildEDIDSegments() {
			// Here it only resets the list to empty. Subclasses hide this method with new, call it
			// first, and then add their own segments.
			mEDIDSegmentList = new ArrayList();
		}
		
		public byte[] EDIDBuffer {
			get {
				return this.RawData;
			}
		}
		public ArrayList EDIDSegmentList {
			get {
				return mEDIDSegmentList;
			}
		}
		/// <summary>
		/// Creates the list when it is missing, so the result depends only on whether RawData is
		/// set.
		/// </summary>
		public bool IsBuildEDIDSegmentsReady() {
			if( mEDIDSegmentList == null ) {
				mEDIDSegmentList = new ArrayList();
			}
			return mEDIDSegmentList != null && this.RawData != null;
		}
		public EDIDSegment SelectedEDIDSegment {
			get {
				return mSelectedEDIDSegment;
			}
			set {
				mSelectedEDIDSegment = value;
			}
		}
		/// <summary>
		/// The first segment in list order that contains the cell wins. A null list, or no
		/// containing segment, changes nothing.
		/// </summary>
		public void SetSelectedInfo( SelectedInfo selectedInfo ) {
			if( mEDIDSegmentList != null ) {
				foreach( EDIDSegment anEDIDSegment in mEDIDSegmentList ) {
					if( anEDIDSegment.Contains(selectedInfo.SelectedCellNumber) ) {
						mSelectedEDIDSegment = anEDIDSegment;
						anEDIDSegment.SetSelectedInfo( selectedInfo );
						break;
					}
				}
			}
		}
		protected void AddEDIDSegment( EDIDSegment newEDIDSegment ) {
			// Assumes the list exists; calling this while it is still null throws
			// NullReferenceException.
			mEDIDSegmentList.Add( newEDIDSegment );
		}
		public void BuildBlankEDIDSegments(){
			// Replaces any earlier segments. The list is never null at the check that follows, so
			// only RawData decides whether the blank segment is added.
			mEDIDSegmentList = new ArrayList();
			if( mEDIDSegmentList != null && this.RawData != null ) {
				EDIDBlankSegment segment = new EDIDBlankSegment();
				segment.Create( this.EDIDBuffer, OFFSET_0x00, BLOCK_SIZE_128_BYTES, EDIDBlockNumber );
				mEDIDSegmentList.Add( segment );
			}
		}
		/// <summary>
		/// Slot i starts at nOriginBeginOffset + i * nDescriptorSize. For example, origin 54 with
		/// size 18 gives starts 54, 72, 90 and 108. A slot whose start falls outside 0 to 127 is
		/// skipped; only the start is tested.
		/// </summary>
		public void BuildEDIDDescriptorList( byte[] EDIDBufferSource, int nOriginBeginOffset, int nDescriptorSize, int nMaxDescriptors  ) {
			for( int i = 0; i < nMaxDescriptors; ++i) {
				int nNextOffset		= nOriginBeginOffset + ( i * nDescriptorSize );
				if( IsValidOffset( nNextOffset ) ) {
					EDIDMonitorDescriptor monitorDescriptor = new EDIDMonitorDescriptor();
					monitorDescriptor.CreateBlock( EDIDBufferSource, nNextOffset, nDescriptorSize, EDIDBlockNumber );
					this.AddEDIDDescriptor( monitorDescriptor );
				}
			}
		}
		public int TotalDetailedTimingsDescriptor {
			get {
				// Counts only objects whose exact type is EDIDDetailedTimingDescriptor; derived
				// types do not count.
				int nCount = CountObjects( this.EDIDSegmentList, typeof( EDIDDetailedTimingDescriptor) );
				return nCount;
			}
		}
		public int TotalDetailedDescriptor {
			get {
				int nCount = 0;
				if( EDIDSegmentList != null && EDIDSegmentList.Count > 0 ) {
					foreach( Object obj in EDIDSegmentList ) {
						if( obj != null ) {
							// Detailed timing descriptors are matched by exact type, while
							// anything that is or derives from EDIDMonitorDescriptor matches
							// through is.
							if( obj.GetType() == typeof( EDIDDetailedTimingDescriptor) || obj is EDIDMonitorDescriptor ) {
								++nCount;
							}
						}
					}
				}
				return nCount;
			}
		}
		public int CountObjects( ArrayList arrayList, Type objType ) {
			int nCount = 0;
			if( arrayList != null && arrayList.Count > 0 ) {
				foreach( Object obj in arrayList ) {
					if( obj != null && obj.GetType() == objType ) {
						++nCount;
					}
				}
			}
			return nCount;
		}
		void AddEDIDDescriptor( EDIDMonitorDescriptor monitorDescriptor ) {
			// IsMonitorDiscriptor picks the path: a monitor descriptor is rebuilt as a typed data
			// descriptor, anything else as a detailed timing descriptor.
			if( monitorDescriptor.IsMonitorDiscriptor ) {
				AddEDIDMonitorDescriptor( monitorDescriptor );
			} else {
				AddEDIDDetailedDescriptor( monitorDescriptor );
			}
		}

		void AddEDIDDetailedDescriptor( EDIDMonitorDescriptor monitorDescriptor ) {
			EDIDDetailedTimingDescriptor detailedDescriptor = new EDIDDetailedTimingDescriptor();
			// Numbers are 1-based and come from the descriptors TotalDetailedDescriptor already
			// sees. With two counted descriptors in the list, the new one gets 3.
			int nTotalDetailedDescriptors = TotalDetailedDescriptor + 1;
			detailedDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
			detailedDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
			// A descriptor is marked preferred only when three things hold: the block's
			// IsPreferredTimings is set, it is the first counted descriptor, and the block number
			// equals EDIDBlockType.Vesa.
			if( IsPreferredTimings && nTotalDetailedDescriptors == 1 && EDIDBlockNumber == EDIDBlockType.Vesa) {
				detailedDescriptor.IsPreferredTimingMode = true;
			} else {
				detailedDescriptor.IsPreferredTimingMode = false;
			}
			this.AddEDIDSegment( detailedDescriptor );
		}
	
		void AddEDIDMonitorDescriptor( EDIDMonitorDescriptor monitorDescriptor ) {
			// Numbered the same way as detailed timing descriptors, so both kinds share one
			// running sequence.
			int nTotalDetailedDescriptors = TotalDetailedDescriptor + 1;
			// Each tag maps to its own descriptor class over the same bytes. A tag matching no
			// branch adds no segment for that slot.
			if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorSerialNumberDescriptor ) {
				EDIDMonitorSerialNumberDescriptor dataDescriptor = new EDIDMonitorSerialNumberDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorASCIIStringDescriptor ) {
				EDIDMonitorASCIIStringDescriptor dataDescriptor = new EDIDMonitorASCIIStringDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorNameDescriptor ) {
				EDIDMonitorNameDescriptor dataDescriptor = new EDIDMonitorNameDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorRangeLimitsDescriptor ) {
				
				// Range limits descriptors split on SecondaryGTFSupport: Supported gets the GTF
				// variant, any other value the plain one.
				if( monitorDescriptor.SecondaryGTFSupport == SecondaryGTF.Supported ) {
					EDIDMonitorRangeLimitsGTFDescriptor dataDescriptor = new EDIDMonitorRangeLimitsGTFDescriptor();
					dataDescriptor.CreateBlock(  monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber  );
					dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
					this.AddEDIDSegment( dataDescriptor );
				} else {
					EDIDMonitorRangeLimitsDescriptor dataDescriptor = new EDIDMonitorRangeLimitsDescriptor();
					dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
					dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
					this.AddEDIDSegment( dataDescriptor );
				}
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorStandardTimingsDescriptor ) {
				EDIDMonitorStandardTimingsDescriptor dataDescriptor = new EDIDMonitorStandardTimingsDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorUndefinedDescriptor ) {
				EDIDMonitorUndefinedDescriptor dataDescriptor = new EDIDMonitorUndefinedDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorDummyDescriptor ) {
				EDIDMonitorDummyDescriptor dataDescriptor = new EDIDMonitorDummyDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.MonitorColorPointDescriptor ) {
				EDIDMonitorColorPointDescriptor dataDescriptor = new EDIDMonitorColorPointDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			} else if( monitorDescriptor.MonitorDataTypeTag == MonitorDataTypeTag.ManufacturerSpecifiedDescriptor ) {
				EDIDMonitorManufacturerSpecifiedDescriptor dataDescriptor = new EDIDMonitorManufacturerSpecifiedDescriptor();
				dataDescriptor.CreateBlock( monitorDescriptor.EDIDBuffer, monitorDescriptor.BeginOffset, monitorDescriptor.Size, monitorDescriptor.EDIDBlockNumber );
				dataDescriptor.DescriptorNumber = nTotalDetailedDescriptors;
				this.AddEDIDSegment( dataDescriptor );
			}
		}
		public EDIDSegment GetObject( Type objectType ) {
			// Returns the first segment of exactly that type, or null if none. A null list throws
			// here.
			foreach( Object obj in EDIDSegmentList ) {
				if( obj != null && obj.GetType() == objectType ) {
					return (EDIDSegment)obj;
				}
			}
			return null;
		}
		public byte Checksum {
			get {
				// The last byte of the raw data, which is byte 127 for a full 128-byte block.
				return this.RawData[this.RawData.Length - 1];
			}
		}
		public bool IsValidChecksum() {
			byte Checksum_to_be_test = this.Checksum;
			byte Checksum_computed = CEAChecksum.ComputeChecksumByte( this.RawData );
			return Checksum_to_be_test == Checksum_computed;
		}
		public static bool IsValidOffset( int nTestedOffset ) {
			// Accepts 0 to 127 only.
			return nTestedOffset >= 0 && nTestedOffset < BLOCK_SIZE_128_BYTES;
		}
	}
}
