//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx.
//------------------------------------------------------------------------------

namespace VelviRa.Properties
{
    using System;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("VelviRa.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Wave
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Wave", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0004
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0004", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0005
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0005", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0009
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0009", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0010
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0010", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0011
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0011", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0012
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0012", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0013
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0013", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0015
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0015", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0016
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0016", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0025
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0025", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0027
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0027", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0028
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0028", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0038
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0038", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0040
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0040", resourceCulture); }
        }

        internal static System.Drawing.Bitmap ico0041
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("ico0041", resourceCulture); }
        }

        /// <summary>A/D count (16 bit)</summary>
        internal static string STR_ADCOUNT
        {
            get { return ResourceManager.GetString("STR_ADCOUNT", resourceCulture); }
        }

        /// <summary>Failed to write the calibration coefficients to the EEPROM.</summary>
        internal static string STR_CALIB_COEFF_EEPROMWRITE_ERROR
        {
            get { return ResourceManager.GetString("STR_CALIB_COEFF_EEPROMWRITE_ERROR", resourceCulture); }
        }

        /// <summary>Failed to write the calibration coefficients to the file.</summary>
        internal static string STR_CALIB_COEFF_FILEWRITE_ERROR
        {
            get { return ResourceManager.GetString("STR_CALIB_COEFF_FILEWRITE_ERROR", resourceCulture); }
        }

        /// <summary>The spectrometer was disconnected. VelviRa will close.</summary>
        internal static string STR_DEVICEREMOVE
        {
            get { return ResourceManager.GetString("STR_DEVICEREMOVE", resourceCulture); }
        }

        /// <summary>The spectrometer library (DLL) was not found. Please reinstall VelviRa.</summary>
        internal static string STR_ERR_DLLNOTFOUND
        {
            get { return ResourceManager.GetString("STR_ERR_DLLNOTFOUND", resourceCulture); }
        }

        /// <summary>The spectrometer could not be opened.</summary>
        internal static string STR_ERR_INVALID_HANDLE_VALUE
        {
            get { return ResourceManager.GetString("STR_ERR_INVALID_HANDLE_VALUE", resourceCulture); }
        }

        /// <summary>VelviRa is already running.</summary>
        internal static string STR_ERR_MULTI_START
        {
            get { return ResourceManager.GetString("STR_ERR_MULTI_START", resourceCulture); }
        }

        /// <summary>No spectrometer was found. Check the USB connection and start VelviRa again.</summary>
        internal static string STR_ERR_SPECTROMETERNOTFOUND
        {
            get { return ResourceManager.GetString("STR_ERR_SPECTROMETERNOTFOUND", resourceCulture); }
        }

        /// <summary>The file could not be read. Check that it is a VelviRa CSV file for this device.</summary>
        internal static string STR_FILE_READ_ERROR
        {
            get { return ResourceManager.GetString("STR_FILE_READ_ERROR", resourceCulture); }
        }

        /// <summary>High</summary>
        internal static string STR_GAIN_HIGH
        {
            get { return ResourceManager.GetString("STR_GAIN_HIGH", resourceCulture); }
        }

        /// <summary>Low</summary>
        internal static string STR_GAIN_LOW
        {
            get { return ResourceManager.GetString("STR_GAIN_LOW", resourceCulture); }
        }

        /// <summary>measured</summary>
        internal static string STR_MEASUREDATA
        {
            get { return ResourceManager.GetString("STR_MEASUREDATA", resourceCulture); }
        }

        /// <summary>Dark</summary>
        internal static string STR_MEASUREMODE_DARK
        {
            get { return ResourceManager.GetString("STR_MEASUREMODE_DARK", resourceCulture); }
        }

        /// <summary>Measure</summary>
        internal static string STR_MEASUREMODE_MEASURE
        {
            get { return ResourceManager.GetString("STR_MEASUREMODE_MEASURE", resourceCulture); }
        }

        /// <summary>Monitor</summary>
        internal static string STR_MEASUREMODE_MONITOR
        {
            get { return ResourceManager.GetString("STR_MEASUREMODE_MONITOR", resourceCulture); }
        }

        /// <summary>Reference</summary>
        internal static string STR_MEASUREMODE_REF
        {
            get { return ResourceManager.GetString("STR_MEASUREMODE_REF", resourceCulture); }
        }

        /// <summary>Measurement finished.</summary>
        internal static string STR_MEASURING_ENDMSG
        {
            get { return ResourceManager.GetString("STR_MEASURING_ENDMSG", resourceCulture); }
        }

        /// <summary>A measurement is in progress. Stop the measurement before closing the window.</summary>
        internal static string STR_MEASURING_ERRMSG
        {
            get { return ResourceManager.GetString("STR_MEASURING_ERRMSG", resourceCulture); }
        }

        /// <summary>The computer resumed from standby. The spectrometer has been reset.</summary>
        internal static string STR_MSG_RESET
        {
            get { return ResourceManager.GetString("STR_MSG_RESET", resourceCulture); }
        }

        /// <summary>Pixel</summary>
        internal static string STR_PIXEL
        {
            get { return ResourceManager.GetString("STR_PIXEL", resourceCulture); }
        }

        /// <summary>Ratio [%]</summary>
        internal static string STR_RATIO
        {
            get { return ResourceManager.GetString("STR_RATIO", resourceCulture); }
        }

        /// <summary>Select the data type to load</summary>
        internal static string STR_SELECT_DATATYPE
        {
            get { return ResourceManager.GetString("STR_SELECT_DATATYPE", resourceCulture); }
        }

        /// <summary>Measuring</summary>
        internal static string STR_STATUSBAR_MEASURING
        {
            get { return ResourceManager.GetString("STR_STATUSBAR_MEASURING", resourceCulture); }
        }

        /// <summary>Stopped</summary>
        internal static string STR_STATUSBAR_STOPPING
        {
            get { return ResourceManager.GetString("STR_STATUSBAR_STOPPING", resourceCulture); }
        }

        /// <summary>Pixel vs A/D count (16 bit)</summary>
        internal static string STR_TITLE_PIXEL
        {
            get { return ResourceManager.GetString("STR_TITLE_PIXEL", resourceCulture); }
        }

        /// <summary>Pixel vs Ratio [%]</summary>
        internal static string STR_TITLE_PIXEL_RATIO
        {
            get { return ResourceManager.GetString("STR_TITLE_PIXEL_RATIO", resourceCulture); }
        }

        /// <summary>Wavelength [nm] vs A/D count (16 bit)</summary>
        internal static string STR_TITLE_WAVELENGTH
        {
            get { return ResourceManager.GetString("STR_TITLE_WAVELENGTH", resourceCulture); }
        }

        /// <summary>Wavelength [nm] vs Ratio [%]</summary>
        internal static string STR_TITLE_WAVELENGTH_RATIO
        {
            get { return ResourceManager.GetString("STR_TITLE_WAVELENGTH_RATIO", resourceCulture); }
        }

        /// <summary>Write Error</summary>
        internal static string STR_TITLE_WRITE_ERROR
        {
            get { return ResourceManager.GetString("STR_TITLE_WRITE_ERROR", resourceCulture); }
        }

        /// <summary>Wavelength [nm]</summary>
        internal static string STR_WAVELENGTH
        {
            get { return ResourceManager.GetString("STR_WAVELENGTH", resourceCulture); }
        }
    }
}
