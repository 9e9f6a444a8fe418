/*
 * Reads one display device's EDID and details from the Windows registry under
 * HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Enum\DISPLAY. The constructor builds the device key
 * from the display and device IDs. CreateEDID then reads the raw EDID value from the key's Device
 * Parameters subkey and parses it into an EDID object, also recording whether the device has a
 * Control subkey and what its description is. IsActiveService and DeviceDescription query the
 * registry again on every read, so they follow its current state rather than the values cached at
 * creation.
 */
using System;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace ZalmeRo
{
    //***************************************************************
    public class EDIDRegistry
    {
        #region Constants

        public const string DISPLAY_REG_SUBKEY = @"SYSTEM\CurrentControlSet\Enum\DISPLAY";
        public static string DEVICE_PARMETERS_KEY = "Device Parameters";
        public static string EDID_KEY = "EDID";
        public static string CONTROL_KEY = "Control";
        public static string DEVICE_DESCRIPTION_KEY = "DeviceDesc";

        #endregion // Constants

        //*************************************
        #region Private Properties

        private string mDisplayID;
        private string mDeviceID;
        private string mQueryDeviceRegistryKey;
        private string mDeviceDescription;
        private string mPNPDeviceID;
        private bool mActiveService;
        private EDID mEDID;
        private string mAvailability = string.Empty;

        #endregion // Private Properties

        //*************************************
        #region Contructors

        //*************************************
        public EDIDRegistry(string strDisplayID, string strDeviceID)
        {
            mDisplayID = strDisplayID;
            mDeviceID = strDeviceID;
            // Example: display ID "A" and device ID "B" give the PNP ID DISPLAY\A\B and the key
            // SYSTEM\CurrentControlSet\Enum\DISPLAY\A\B.
            mPNPDeviceID = string.Format(@"DISPLAY\{0}\{1}", strDisplayID, strDeviceID);
            mQueryDeviceRegistryKey = string.Format("{0}\\{1}\\{2}", DISPLAY_REG_SUBKEY, strDisplayID, strDeviceID);
        }

        #endregion // Constructors

        //*************************************
        #region Properties

        //*************************************
        public bool IsActiveService
        {
            get
            {
                // Each read checks the registry again and overwrites the cached value, so a value
                // given to the setter lasts only until the next read.
                this.mActiveService = IsMonitorActiveService();
                return mActiveService;
            }
            set
            {
                mActiveService = value;
            }
        }

        //*************************************
        public bool CreateEDID()
        {
            bool bSuccess = false;
            // When the registry holds no EDID value, CreateEDID returns false and leaves any
            // earlier EDID as it was.
            byte[] Buffer = GetEDIDRawData();
            if (Buffer != null)
            {
                this.mEDID = new EDID(EDIDSource.Registry);
                mEDID.AddEDIDBlocks(Buffer);
                this.mActiveService = IsMonitorActiveService();
                this.mDeviceDescription = GetDeviceDescription();
                bSuccess = true;
            }
            return bSuccess;
        }

        //*************************************
        public EDID EDID
        {
            get
            {
                return mEDID;
            }
        }

        //*************************************
        public string DisplayID
        {
            get
            {
                return mDisplayID;
            }
        }

        //*************************************
        public string PNPDeviceID
        {
            get
            {
                return mPNPDeviceID;
            }
        }

        //*************************************
        public string DeviceID
        {
            get
            {
                return mDeviceID;
            }
        }

        //*************************************
        public string DeviceDescription
        {
            get
            {
                // Read fresh from the registry on each access.
                this.mDeviceDescription = GetDeviceDescription();
                return mDeviceDescription;
            }
        }

        //*************************************
        public byte[] GetEDIDRawData()
        {
            byte[] Buffer = null;
            if (!String.IsNullOrEmpty(mQueryDeviceRegistryKey))
            {
                string strDeviceParameters = string.Format("{0}\\{1}", this.mQueryDeviceRegistryKey, EDIDRegistry.DEVICE_PARMETERS_KEY);
                // The EDID bytes are the "EDID" value of the Device Parameters subkey under the
                // device key; the cast expects a binary value.
                Buffer = (byte[])Lanterex.WCPUtility.RegistryManager.GetRegistryValue(Registry.LocalMachine, strDeviceParameters, EDIDRegistry.EDID_KEY);
            }
            return Buffer;
        }

        //*************************************
        public bool IsMonitorActiveService()
        {
            bool bService = false;
            if (!String.IsNullOrEmpty(mQueryDeviceRegistryKey))
            {
                string strControlKey = string.Format("{0}\\{1}", this.mQueryDeviceRegistryKey, EDIDRegistry.CONTROL_KEY);
                // The device counts as active when a Control subkey exists under its key.
                bService = Lanterex.WCPUtility.RegistryManager.RegistryKeyNameExist(Registry.LocalMachine, strControlKey);
            }
            return bService;
        }

        //*************************************
        public bool IsDigitalInput
        {
            get
            {
                // False before CreateEDID has succeeded, or when the EDID has no blocks.
                if (this.mEDID != null && this.mEDID.CountBlocks > 0)
                {
                    EDIDVesaBlock VesaBlock = (EDIDVesaBlock)this.mEDID.EDIDBlock(EDIDBlockType.Vesa);
                    // The input counts as digital when the VESA block holds an
                    // EDIDDisplayDigitalFeatures object.
                    if (VesaBlock.GetObject(typeof(EDIDDisplayDigitalFeatures)) != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        //*************************************
        public string GetDeviceDescription()
        {
            // Description 
            string strDescription = (string)Lanterex.WCPUtility.RegistryManager.GetRegistryValue(Registry.LocalMachine, this.mQueryDeviceRegistryKey, DEVICE_DESCRIPTION_KEY);

            if (!String.IsNullOrEmpty(strDescription))
            {
                // Ex. "@oem8.inf,%sony.dev%;Sony Intelli-studio LCD" 
                // Chop off the left side. 
                string[] strSplits = Regex.Split(strDescription, @"%;");
                int nLength = strSplits.GetLength(0);
                // Without "%;" the split yields one piece and the full string is kept; otherwise
                // the text after the last "%;" is used.
                if (nLength > 1)
                {
                    strDescription = strSplits[nLength - 1];
                }
            }
            return strDescription;
        }

        #endregion // Properties
    }
}
