/*
 * Builds the segment list for the base EDID block by laying fixed-offset segments over its raw
 * bytes in address order. CreateBlock sets the label text and then runs BuildEDIDSegments. That
 * method resets the list and adds, in order: header, vendor and product ID, structure version,
 * display features, color characteristics, established timings, standard timings, up to four
 * descriptors from 0x36, and the extension flag. Each segment except the descriptors is also kept
 * in its own field for typed access. The display features byte decides which features subclass is
 * added and whether the first detailed timing descriptor is marked preferred.
 */
namespace ZalmeRo {
	using System;
	using System.Windows.Forms;
	using System.IO;
	/// <summary>Class <c>EDIDVesaBlock</c>
	/// This class inherits from EDIDBlock. This is the 128-byte block used by the Vesa standard.
	/// </summary>
	public class EDIDVesaBlock : EDIDBlock {

		public const int 	MAX_4_DESCRIPTORS = 4;
		public const String strBlockTag = "EDID Base Block";
		private EDIDHeader							mEDIDHeader;
		private EDIDVendorProductID					mEDIDVendorProductID;
		private EDIDStructureVersion				mEDIDStructureVersion;
		private EDIDDisplayFeatures					mEDIDDisplayParameters;
		private EDIDColorCharacteristics			mEDIDColorCharacteristics;
		private EDIDEstablishedTimings				mEDIDEstablishedTiming;
		private EDIDStandardTimings					mEDIDStandardTimings;
		private EDIDExtensionFlag					mEDIDExtensionFlag;
		
		public EDIDVesaBlock() {
		}
		
		public EDIDVesaBlock( byte[] EDIDRawData, int nBeginOffset, int nBlockSize, int nBlockNumber ) {
			// The constructor runs CreateBlock, so a block built this way already has its full
			// segment list.
			CreateBlock( EDIDRawData, nBeginOffset, nBlockSize, nBlockNumber );		}
		
		public new void CreateBlock( byte[] EDIDRawData, int nBeginOffset, int nBlockSize, int nEDIDBlockNumber ) {
			base.CreateBlock( EDIDRawData, nBeginOffset, nBlockSize, nEDIDBlockNumber );
			Tag 				= strBlockTag;
			Text				= string.Format( "Block {0} ({1}) ", EDIDBlockNumber, Tag );
			BuildEDIDSegments();
		}
		public EDIDHeader Header {
			get {
				return mEDIDHeader;
			}
		}
		public EDIDVendorProductID VendorProductID {
			get {
				return mEDIDVendorProductID;
			}
		}
		public EDIDStructureVersion EDIDStructureVersion {
			get {
				return mEDIDStructureVersion;
			}
		}
		public EDIDDisplayFeatures EDIDDisplayParameters {
			get {
				return mEDIDDisplayParameters;
			}
		}
		public EDIDColorCharacteristics EDIDColorCharacteristics {
			get {
				return mEDIDColorCharacteristics;
			}
		}
		public EDIDEstablishedTimings EDIDEstablishedTiming {
			get {
				return mEDIDEstablishedTiming;
			}
		}
		public EDIDStandardTimings EDIDStandardTimings {
			get {
				return mEDIDStandardTimings;
			}
		}
		public EDIDExtensionFlag EDIDExtensionFlag {
			get {
				return mEDIDExtensionFlag;
			}
		}
		/// <summary>
		/// The generic features object is only used to read the input signal type. The chosen
		/// subclass re-reads the same offset. If the signal is neither Analog nor Digital, the
		/// field keeps whatever it held before, and that value is what gets added.
		/// </summary>
		private void CreateEDIDDisplayParameters( EDIDDisplayFeatures displayParameters ) {
			if( displayParameters.VideoInputSignal == VideoInputSignal.Analog ) {
				EDIDDisplayAnalogFeatures displayAnalogFeatures = new EDIDDisplayAnalogFeatures();
				displayAnalogFeatures.Create( displayParameters.EDIDBuffer, displayParameters.BeginOffset, displayParameters.EDIDBlockNumber );
				mEDIDDisplayParameters = displayAnalogFeatures;
			} else if( displayParameters.VideoInputSignal == VideoInputSignal.Digital ) {
				EDIDDisplayDigitalFeatures displayDigitalFeatures = new EDIDDisplayDigitalFeatures();
				displayDigitalFeatures.Create( displayParameters.EDIDBuffer, displayParameters.BeginOffset, displayParameters.EDIDBlockNumber );
				mEDIDDisplayParameters = displayDigitalFeatures;
			} 
			this.AddEDIDSegment( mEDIDDisplayParameters );
		}
		public new void BuildEDIDSegments() {
			base.BuildEDIDSegments();
			// Creates the list if needed. When RawData is null the whole build is skipped and
			// every segment field stays unset.
			if( IsBuildEDIDSegmentsReady() ) {
				mEDIDHeader							= new EDIDHeader();
				mEDIDHeader.Create( EDIDBuffer, EDIDHeader.BLOCK_OFFSET_0x00, EDIDBlockNumber );
				base.AddEDIDSegment( mEDIDHeader );
				mEDIDVendorProductID				= new EDIDVendorProductID();
				mEDIDVendorProductID.Create( EDIDBuffer, EDIDVendorProductID.BLOCK_OFFSET_0x08, EDIDBlockNumber );
				base.AddEDIDSegment( mEDIDVendorProductID );
				mEDIDStructureVersion				= new EDIDStructureVersion();
				mEDIDStructureVersion.Create( EDIDBuffer, EDIDStructureVersion.BLOCK_OFFSET_0x12, EDIDBlockNumber );
				base.AddEDIDSegment( mEDIDStructureVersion );
				EDIDDisplayFeatures displayParameters	= new EDIDDisplayFeatures();
				displayParameters.Create( RawData, EDIDDisplayFeatures.OFFESET_0x14, EDIDBlockNumber );
				CreateEDIDDisplayParameters( displayParameters );
				// This must be set before BuildEDIDDescriptorList runs, because adding a detailed
				// timing descriptor reads IsPreferredTimings to mark the first one preferred.
				IsPreferredTimings = displayParameters.PreferredTimingMode == PreferredTimingMode.Yes;
				mEDIDColorCharacteristics					= new EDIDColorCharacteristics();
				mEDIDColorCharacteristics.Create( RawData, EDIDColorCharacteristics.OFFSET_0x19, EDIDBlockNumber );
				base.AddEDIDSegment( mEDIDColorCharacteristics );
				mEDIDEstablishedTiming				= new EDIDEstablishedTimings();
				mEDIDEstablishedTiming.Create( RawData, EDIDEstablishedTimings.BLOCK_OFFSET_0x23, EDIDBlockNumber );
				base.AddEDIDSegment( mEDIDEstablishedTiming );
				mEDIDStandardTimings				= new EDIDStandardTimings();
				// Covers 16 bytes from 0x26, with timing numbers starting at 1.
				mEDIDStandardTimings.Create( RawData, EDIDStandardTimings.BLOCK_OFFSET_0x26, EDIDStandardTimings.SIZE_16_BYTES, EDIDBlockNumber, EDIDStandardTimings.FIRST_TIMING_NUMBER_1 );
				base.AddEDIDSegment( mEDIDStandardTimings );
				// Four 18-byte slots from 0x36 (54) cover bytes 54 to 125, ending just before the
				// extension flag at 0x7E (126).
				this.BuildEDIDDescriptorList( RawData, EDIDDetailedTimingDescriptor.OFFSET_0x36, EDIDMonitorDescriptor.BLOCK_SIZE_18_BYTES, MAX_4_DESCRIPTORS );
				mEDIDExtensionFlag					= new EDIDExtensionFlag();
				mEDIDExtensionFlag.Create( RawData, EDIDExtensionFlag.OFFSET_0x7E, EDIDBlockNumber );
				base.AddEDIDSegment( mEDIDExtensionFlag );
			}
		}
	}
}
