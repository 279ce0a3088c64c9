using System.Drawing;
using System.Drawing.Drawing2D;

namespace VelviRa
{
	/// <summary>
	/// ラインデータクラス
	/// </summary>
	public class LineData
	{
		/// <summary>
		/// ラインの色
		/// </summary>
		public Color m_coLineColor;

		/// <summary>
		/// 線のスタイル
		/// </summary>
		public DashStyle m_dashLineStyle;

		/// <summary>
		/// 線の太さ
		/// </summary>
		public int m_nLineWidth;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LineData()
		{
			m_coLineColor = Color.Black;
			m_dashLineStyle = DashStyle.Solid;
			m_nLineWidth = 1;
		}
	};


	/// <summary>
	/// グラフ設定ファイルクラス
	/// </summary>
	public class GraphSetting
	{
		// グラフ表示設定
		public bool m_bWaveLengthGraph;		// ビンデータ表示か波長データ表示か
		public LineData[] m_aryLineData;	// 各ラインの表示設定
		public int m_nSelectLineIndex;		// 選択ラインのインデックスの値

		public string m_strGraphTitle;		// グラフのタイトル
		public string m_strXAxisTitle;		// X軸タイトル
		public string m_strYAxisTitle;		// Y軸タイトル
		public string m_strFontName;		// フォント[名前]
		public ushort m_usFontSize;			// フォント[大きさ]
		public ushort m_usFontStyle;		// フォント[スタイル]
		public bool m_bAutoScale;			// 自動スケール
		public bool m_bLogScale;			// 対数スケール


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GraphSetting()
		{
			int i;

			m_bWaveLengthGraph = false;
			// Exactly three lines are created, and each slot gets its own LineData so changing one
			// line's style never alters another; a null slot would fail on first access.
			m_aryLineData = new LineData[3];
			for( i=0; i<m_aryLineData.Length; i++ ) { m_aryLineData[i] = new LineData(); }
			// Must stay within 0 to 2 while the array holds three lines, or indexing the selected
			// line throws.
			m_nSelectLineIndex = 0;
			m_strGraphTitle = "画素 vs A/Dカウント値(16bit)";
			m_strXAxisTitle = "画素";
			m_strYAxisTitle = "A/DCount(16bit)";
			m_strFontName = "MS UI Gothic";
			m_usFontSize = 9;
			// Stored as a bitfield, so 0 means no bold, italic, underline or strikeout.
			m_usFontStyle = 0;	// Normal(ビットフィールド)
			m_bAutoScale = false;
			m_bLogScale = false;
		}		


		/// <summary>
		/// デストラクタ
		/// </summary>
		~GraphSetting()
		{
			// Resetting fields here has no effect anyone can observe, since the finalizer runs
			// only once the object is unreachable.
			m_bWaveLengthGraph = false;
			m_aryLineData = null;
			m_nSelectLineIndex = 0;
			m_strGraphTitle = "";
			m_strXAxisTitle = "";
			m_strYAxisTitle = "";
			m_strFontName = "";
			m_usFontSize = 0;
			m_usFontStyle = 0;
			m_bAutoScale = false;
			m_bLogScale = false;
		}
	};

}
