/*
 * Collects the program's constants in one class. These cover the instance mutex name and titles,
 * and the bounds for scan count, averaging and integration time. They also cover the gain,
 * line-style, line-width and delimiter tables, the graph labels and axis limits, the cooler status
 * bits, the INI section and key names, and the calibration coefficient keys. Several groups come
 * in parallel pairs, where an index constant names a position and a value constant holds what that
 * position means. The two halves of each pair must change together.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

namespace VelviRa
{
    /// <summary>
    /// Every member is a const, so its value is compiled into each place that uses it, and code
    /// using a changed value must be rebuilt.
    /// </summary>
    public class VelviRaDef
    {
        //App名
        public const string D_SPCEEVALUATION_MUTEX_NAME = "VelviRa";
        public const string D_APP_NAME = "VelviRa";
        public const string D_APL_TITLE = "VelviRa";
        /// <summary>
        /// Four comma-separated fields, all zero.
        /// </summary>
        public const string D_VERSION_DEFAULT = "0,0,0,0";

        //HMS用
        public const int D_MAX_DEVICE_COUNT = 8;

        //スキャン数
        public const uint D_MIN_SCAN_COUNT = 1;
        /// <summary>
        /// Scan count runs from 1 to 5000, and the default of 100 lies inside that range.
        /// </summary>
        public const uint D_MAX_SCAN_COUNT = 5000;
        public const uint D_DEF_SCAN_COUNT = 100;

        //平均化回数
        public const uint D_MAX_AVERAGE_COUNT = 255;
        /// <summary>
        /// Averaging runs from 1 to 255, the largest value a single byte holds.
        /// </summary>
        public const uint D_MIN_AVERAGE_COUNT = 1;

        //積分時間
        public const uint D_MIN_INTEG_TIME = 5;
        public const uint D_MAX_INTEG_TIME = 10000;

        //ゲイン
        public const int D_GAIN_INDEX_LOW = 0;
        public const int D_GAIN_INDEX_HIGH = 1;
        /// <summary>
        /// Gain indices and byte values are equal here (low 0, high 1), but they are declared as
        /// separate pairs of different types.
        /// </summary>
        public const byte D_GAIN_VALUE_LOW = 0;
        public const byte D_GAIN_VALUE_HIGH = 1;


        /// <summary>
        /// Program and EEPROMData size their coefficient arrays with this count.
        /// </summary>
        public const int D_CALIBRATION_SIZE = 6;
        public const int D_CHECK_CALIBRATION_SIZE = 3;
        public const UInt16 D_PIXELSIZE = 256;

        //EEPROMデータ文字列定数
        public const int D_UNITID_LENGTH = 8;
        public const string D_SERIESNAME_MS = "C14465";

        //ToolBar測定開始・停止定数
        public const int D_MEASUREMODE_MONITOR = 0;
        public const int D_MEASUREMODE_MEASURE = 1;
        public const int D_MEASUREMODE_DARK = 2;
        public const int D_MEASUREMODE_REFERENCE = 3;
        /// <summary>
        /// Data kinds reuse the numbers of the matching measure modes (measure 1, dark 2, reference
        /// 3); monitor mode 0 has no data kind.
        /// </summary>
        public const int D_DATA_MEASURE = 1;
        public const int D_DATA_DARK = 2;
        public const int D_DATA_REFERENCE = 3;

        //HMSGraphモジュール用定数
        public const string D_GRAPH_DEF_WAVETITLE = "波長[nm] vs A/Dカウント値(16bit)";
        public const string D_GRAPH_DEF_PIXELTITLE = "画素 vs A/Dカウント値(16bit)";
        public const string D_GRAPH_DEF_YAXISTITLE = "A/DCount(16bit)";
        public const string D_GRAPH_DEF_XAXISWAVETITLE = "波長[nm]";
        public const string D_GRAPH_DEF_XAXISPIXELTITLE = "画素";
        public const string D_GRAPH_DEF_FONTNAME = "MS UI Gothic";
        public const UInt16 D_GRAPH_DEF_FONTSIZE = 9;
        /// <summary>
        /// FontStyle.Regular is stored as UInt16 so it shares a type with the font size above.
        /// </summary>
        public const UInt16 D_GRAPH_DEF_FONTSTYLE = (UInt16)FontStyle.Regular;
        public const UInt16 D_GRAPH_LINE_COUNT = 3;
        public const UInt16 D_GRAPH_XAXIS_MIN = 0;
        public const UInt16 D_GRAPH_XAXIS_MAX = 512;
        public const UInt16 D_GRAPH_YAXIS_MIN = 0;
        /// <summary>
        /// 65535 is the largest 16-bit count, matching the 16-bit A/D axis titles.
        /// </summary>
        public const UInt16 D_GRAPH_YAXIS_MAX = 65535;

        //Graph線種
        public const int D_LINESTYLE_INDEX_SOLID = 0;
        public const int D_LINESTYLE_INDEX_DASH = 1;
        public const int D_LINESTYLE_INDEX_DOT = 2;
        public const int D_LINESTYLE_INDEX_DASHDOT = 3;
        public const int D_LINESTYLE_INDEX_DASHDOTDOT = 4;
        /// <summary>
        /// Each style index from 0 to 4 pairs with the DashStyle in the same order below; for
        /// example, index 3 pairs with DashDot.
        /// </summary>
        public const DashStyle D_LINESTYLE_STYLE_SOLID = DashStyle.Solid;
        public const DashStyle D_LINESTYLE_STYLE_DASH = DashStyle.Dash;
        public const DashStyle D_LINESTYLE_STYLE_DOT = DashStyle.Dot;
        public const DashStyle D_LINESTYLE_STYLE_DASHDOT = DashStyle.DashDot;
        public const DashStyle D_LINESTYLE_STYLE_DASHDOTDOT = DashStyle.DashDotDot;

        public const int D_LINEWEDTH_INDEX_1 = 0;
        public const int D_LINEWEDTH_INDEX_2 = 1;
        public const int D_LINEWEDTH_INDEX_3 = 2;
        public const int D_LINEWEDTH_INDEX_4 = 3;
        public const int D_LINEWEDTH_INDEX_5 = 4;
        /// <summary>
        /// Each width value is its index plus one; for example, D_LINEWEDTH_INDEX_3 (2) pairs with
        /// width 3.
        /// </summary>
        public const int D_LINEWEDTH_VALUE_1 = 1;
        public const int D_LINEWEDTH_VALUE_2 = 2;
        public const int D_LINEWEDTH_VALUE_3 = 3;
        public const int D_LINEWEDTH_VALUE_4 = 4;
        public const int D_LINEWEDTH_VALUE_5 = 5;

        //プログレスバー定義
        public const int D_PROGRESSBAR_MONITOR_MIN = 0;
        public const int D_PROGRESSBAR_MONITOR_MAX = 10;
        /// <summary>
        /// -1 marks no selection, because it lies outside every zero-based index range in this
        /// class.
        /// </summary>
        public const int D_INVALID_INDEX = -1;

        //区切り文字 
        public const string D_DELIMITER_COMMA     = ",";
        public const string D_DELIMITER_TAB       = "\t";
        public const string D_DELIMITER_SPACE     = " ";
        public const string D_DELIMITER_COLON     = ":";
        public const string D_DELIMITER_SEMICOLON = ";";

        //コンボボックスの区切り文字インデックス
        public const int D_DELIMITERINDEX_COMMA = 0;
        /// <summary>
        /// Combo indices follow the delimiter strings above in the same order; for example, index 1
        /// selects the tab.
        /// </summary>
        public const int D_DELIMITERINDEX_TAB = 1;
        public const int D_DELIMITERINDEX_SPACE = 2;
        public const int D_DELIMITERINDEX_COLON = 3;
        public const int D_DELIMITERINDEX_SEMICOLON = 4;

        //データ保存用文字列
        public const string D_SAVE_PIXEL = "Pixel";
        public const string D_SAVE_WAVE = "Wavelength";
        public const string D_SAVE_AVERAGE = "Average";
        public const string D_SAVE_EXTTRIGGER = "ExternalTrigger";
        public const string D_SAVE_TRIGGER = "Trigger";
        //メニュー状態
        public const int D_MENU_STATE_NOTOPEN = 0;
        public const int D_MENU_STATE_OPENED = 1;
        public const int D_MENU_STATE_NODATA = 2;
        public const int D_MENU_STATE_MESURE = 3;
        public const int D_MENU_STATE_SAVEDATA = 4;

        //Cooled Status get user data
        public const int D_COOLED_MAX_COUNT = 600;
        public const int D_COOLED_MAX_WAITCOUNT = 240;
        /// <summary>
        /// Cooling is zero, with no bits set, and OK is bit 0. The error values 0x80, 0x20, 0x10
        /// and 0x08 each occupy a separate bit, so one status byte can carry several errors, each
        /// tested with a bitwise AND.
        /// </summary>
        public const byte D_COOLED_STATUS_COOLING = 0x00;    //Cooling indication
        public const byte D_COOLED_STATUS_OK      = 0x01;    //Temperature OK indication
        public const byte D_COOLED_STATUS_FAN     = 0x80;    //Fan error indication
        public const byte D_COOLED_STATUS_SENSOR  = 0x20;    //Sensing ERROR
        public const byte D_COOLED_STATUS_THERM   = 0x10;    //thermoelectric cooler
        public const byte D_COOLED_STATUS_POWER   = 0x08;    //Power connection Error

        //INIファイル名
        public const string DEFMINIVELVIRA_FILENAME_INI = "VelviRa.ini";

        //セクション　User Setting
        public const string DEFMINIVELVIRA_SECTION_USERSETTING = "UserSetting";
        public const string DEF_SETTINGKEY_SAVESETTING = "SaveSetting";
        /// <summary>
        /// WaveLength and Pixel are the two values defined for the SaveSetting key.
        /// </summary>
        public const string DEF_SETTINGVALUE_WAVELENGTH = "WaveLength";
        public const string DEF_SETTINGVALUE_PIXEL = "Pixel";

        //セクション　Communication Setting
        public const string D_DEFVELVIRA_SECTION_SETTING = "Setting";

        //メッセージ
        public const string D_DEFVELVIRA_DEFAULT_ERROR = "Error";

        //校正係数のキー値
        public const string D_CALIB_COEFFICIENT_A0 = "A0";
        /// <summary>
        /// With A0 these make six keys, one for each entry of a D_CALIBRATION_SIZE coefficient
        /// array.
        /// </summary>
        public const string D_CALIB_COEFFICIENT_B1 = "B1";
        public const string D_CALIB_COEFFICIENT_B2 = "B2";
        public const string D_CALIB_COEFFICIENT_B3 = "B3";
        public const string D_CALIB_COEFFICIENT_B4 = "B4";
        public const string D_CALIB_COEFFICIENT_B5 = "B5";
    }
}
