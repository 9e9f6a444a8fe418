/*
 * Decodes the leading bytes of a CEA data block into a tag code, a payload length and an extended
 * tag code, and shows them as text in a property grid. CreateBlock must run first. It hands the
 * buffer window to the EDIDSegment base, then reads byte 0 and byte 1 through GetByte to fill the
 * three fields that every property reads. NextBlockBeginOffset and RequiredSize let a caller step
 * from one block to the next, because each block takes one header byte plus its payload. The
 * selection methods map a selected cell or grid item back onto byte 0 of the block.
 */
namespace ZalmeRo {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	/// <summary>
	/// Class <c>CEADataBlockHeader</c>
	/// This class implements the header of a CEA data block: the block type tag,
	/// the payload length and the extended type tag.
	/// </summary>
	[ TypeConverter(typeof(PropertySorter)) ]
	public class CEADataBlockHeader : EDIDSegment {
		#region constant declarations
		public const int HEADER_SIZE_1_BYTE = 1;
		public const int BLOCK_SIZE_2_BYTES = 2;
		
		public const string strDisplayNameBlockTypeTag = "Block Type Tag";
		public const string strDisplayNamePayloadLength = "Payload Length";
		public const string strDisplayNameExtendedTypeTag = "Extended Type Tag";
		#endregion
		#region field declarations 
		private CEADataBlockTagCode 		mCEADataBlockTagCode;
		private byte						mPayloadLength;
		private CEADataBlockExtendedTagCode	mExtendedTagCode;
		#endregion
		public CEADataBlockHeader() {
		}
		#region CEADataBlockHeader methods
		public void CreateBlock( byte[] EDIDBufferSource, int nBeginOffset, int nBlockSize, int nBlockNumber ) {
			base.CreateBlock( EDIDBufferSource, nBeginOffset, nBlockSize, nBlockNumber );
			// Byte 0 packs the tag in bits 7:5 and the payload length in bits 4:0. For example,
			// 0x43 gives tag 2 and payload length 3.
			mCEADataBlockTagCode		= DecodeCEADataBlockTag( GetByte(0) );
			mPayloadLength				= (byte) ( 0x1F & GetByte(0) ); //Bit 4:0
			// Byte 1 is read and decoded as an extended tag for every block, whatever tag code
			// byte 0 holds.
			mExtendedTagCode			= DecodeCEADataBlockExtendedTagCode( GetByte(1) );
		}
		#endregion
		#region Selected Info methods
		public override void SetSelectedInfo( SelectedInfo selectedInfo ) {
			base.SetSelectedInfo( selectedInfo );
			// The selected cell number is turned into an offset inside this block. Only offset 0,
			// the byte holding tag and length, gets a label here.
			int nSelectedOffset = selectedInfo.SelectedCellNumber - this.BeginOffset;
			if( nSelectedOffset == 0 ) {
				this.SelectedInfo.SelectedLabel 	= strDisplayNameBlockTypeTag ;
			}
		}
		public override void UpdateSelectedInfo( SelectedInfo selectedInfo, SelectedGridItemChangedEventArgs e ) {
			base.UpdateSelectedInfo( selectedInfo, e );
			// Tag and payload length share byte 0, so selecting either grid item highlights that
			// single byte at BeginOffset.
			if( FindDisplayName( e, strDisplayNameBlockTypeTag ) || 
				FindDisplayName( e, strDisplayNamePayloadLength ) ) {
				UpdateSelectedCells( BeginOffset, 1 );
			}
		}
		#endregion
		#region static methods
		/// <summary>
		/// Keeps bits 7:5 and shifts them down, so the result is always 0 to 7. For example, 0xE5
		/// masks to 0xE0 and shifts to 7.
		/// </summary>
		public static CEADataBlockTagCode DecodeCEADataBlockTag( byte bEncodedCEADataBlockTag ) {
			int Tag 					= (0xE0 & bEncodedCEADataBlockTag ) >> 5;
			return (CEADataBlockTagCode) Tag;
		}
		/// <summary>
		/// Folds each reserved range into one member: 6 to 15 become ReservedVideoRelated, 19 to 31
		/// become ReservedAudioRelated, and 32 and up become ReservedGeneral. Other bytes (0 to 5
		/// and 16 to 18) are cast straight to the enum, so 10 becomes ReservedVideoRelated while 16
		/// keeps its own value.
		/// </summary>
		public static CEADataBlockExtendedTagCode DecodeCEADataBlockExtendedTagCode( byte bCEADataBlockExtendedTagCode ) {
			CEADataBlockExtendedTagCode nExtendedTag;
			if( bCEADataBlockExtendedTagCode >= 6 &&
				bCEADataBlockExtendedTagCode <= 15 ) {
				nExtendedTag			= CEADataBlockExtendedTagCode.ReservedVideoRelated;
			} else 	if( bCEADataBlockExtendedTagCode >= 19 &&
				bCEADataBlockExtendedTagCode <= 31 ) {
				nExtendedTag			= CEADataBlockExtendedTagCode.ReservedAudioRelated;
			} else 	if( bCEADataBlockExtendedTagCode >= 32 ) {
				nExtendedTag			= CEADataBlockExtendedTagCode.ReservedGeneral;
			} else {
				nExtendedTag			= (CEADataBlockExtendedTagCode) bCEADataBlockExtendedTagCode;
			}
			return nExtendedTag;
		}
		#endregion
		#region public properties
		[ Browsable(false) ]
		public int NextBlockBeginOffset { 
			get {
				// The next block starts one header byte plus the payload further on. For example,
				// BeginOffset 4 with payload 3 gives 8.
				return BeginOffset + RequiredSize;
			}
		}
		[ Browsable(false) ]
		public CEADataBlockTagCode CEADataBlockTagCode {
			get {
				return mCEADataBlockTagCode;
			}
			set {
				mCEADataBlockTagCode = value;
			}
		}
		[ Browsable(false) ]
		public string CEADataBlockTagCodeText {
			get {
				string strTagCode 						= string.Empty;
				// A tag value with no case here yields an empty string.
				switch( mCEADataBlockTagCode ) {
					case CEADataBlockTagCode.Reserve1:
						strTagCode 						= "Reserve 1";
						break;
					case CEADataBlockTagCode.Audio:
						strTagCode 						= "Audio Data Block";
						break;
					case CEADataBlockTagCode.Video:
						strTagCode 						= "Video Data Block";
						break;
					case CEADataBlockTagCode.VendorSpecific:
						strTagCode 						= "Vendor Specific Data";
						break;
					case CEADataBlockTagCode.SpeakerAllocation:
						strTagCode 						= "Speaker Allocation";
						break;
					case CEADataBlockTagCode.VesaDTC:
						strTagCode 						= "Vesa DTC Data Block";
						break;
					case CEADataBlockTagCode.Reserve2:
						strTagCode 						= "Reserve 2";
						break;
					case CEADataBlockTagCode.UseExtendedTag:
						strTagCode 						= "Use Extended Tag";
						break;
					default:
						strTagCode 						= string.Empty;
						break;
				}
				return strTagCode;
			}
		}
		[ Browsable(false) ]
		public string ExtendedTagCodeText {
			get {
				string strTagCode 						= string.Empty;
				// Any extended tag value without a case yields an empty string.
				switch( mExtendedTagCode ) {
					case CEADataBlockExtendedTagCode.VideoCapability:
						strTagCode 						= "Video Capability Data Block (VCDB)";
						break;
					case CEADataBlockExtendedTagCode.VendorSpecificAudio:
						strTagCode 						= " Vendor-Specific Audio Data Block";
						break;
					case CEADataBlockExtendedTagCode.VendorSpecificVideo:
						strTagCode 						= "Vendor-Specific Video Data Block";
						break;
					case CEADataBlockExtendedTagCode.ReservedVESAVideoDisplayDevice:
						strTagCode 						= "Reserved for VESA Video Display Device Information Data Block";
						break;
					case CEADataBlockExtendedTagCode.ReservedVESAVideo:
						strTagCode 						= "Reserved for VESA Video Data Block";
						break;
					case CEADataBlockExtendedTagCode.ReservedHDMIVideo:
						strTagCode 						= "Reserved for HDMI Video Data Block";
						break;
					case CEADataBlockExtendedTagCode.Colorimetry:
						strTagCode 						= "Colorimetry Data Block";
						break;
					case CEADataBlockExtendedTagCode.ReservedVideoRelated:
						strTagCode 						= "Reserved for Video-related Blocks" ;
						break;
					case CEADataBlockExtendedTagCode.MiscellaneousAudioFields:
						strTagCode 						= "CEA Miscellaneous Audio Fields" ;
						break;
					case CEADataBlockExtendedTagCode.ReservedHDMIAudio:
						strTagCode 						= "Reserved for HDMI Audio Data Block";
						break;
					case CEADataBlockExtendedTagCode.ReservedAudioRelated:
						strTagCode 						= "Reserved for Audio-related Blocks";
						break;
					case CEADataBlockExtendedTagCode.ReservedGeneral:
						strTagCode 						= "Reserved for General";
						break;
					default:
						strTagCode 						= string.Empty;
						break;
				}
				return strTagCode;
			}
		}
		[ Browsable(false) ]
		public byte PayloadLength {
			get {
				return mPayloadLength;
			}
			// Assigning has no effect; the length only ever comes from byte 0 in CreateBlock.
			set {
			}
		}
		[ Browsable(false) ]
		public int RequiredSize {
			get{
				// Counts the header byte plus the payload, so the result lies between 1 and 32,
				// since the payload is at most 31.
				return mPayloadLength + 1;
			}
			set {
			}
		}
		[ Browsable(false) ]
		public CEADataBlockExtendedTagCode ExtendedTagCode {
			get {
				return mExtendedTagCode;
			}
			set {
				mExtendedTagCode = value;
			}
		}
		#endregion
	}// end of class CEADataBlockHeader

}
