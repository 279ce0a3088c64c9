/*
 * Keeps four separate collections of UInt16 frames, one per DataType (MONITOR, MEASURE, DARK,
 * REFERENCE), each with its own timestamp, plus references to display and X-axis lists supplied by
 * callers. Every method switches on DataType and ignores any other value: setters do nothing,
 * counts are 0, and lookups return false, null or a zero-tick DateTime. Frames are stored and
 * handed back by reference, so callers share them with the store. GetAverageData reduces a
 * collection to one per-element mean frame, and GetNewData returns the frame added last.
 */
using System;
using System.Collections;

namespace VelviRa
{
    public class ImageData
    {
        /// <summary>
        /// Each list holds UInt16[] entries as objects; readers cast them back, so only UInt16[]
        /// may be added.
        /// </summary>
        private ArrayList m_arylstMonitorData; //モニタリングデータ
        private ArrayList m_arylstMeasureData; //測定データ
        private ArrayList m_arylstDarkData; //暗電流補正データ
        private ArrayList m_arylstRefData; //基準(R値)データ

        /// <summary>
        /// Timestamps start at 0 ticks, the same value ClearData restores, so a new store and a
        /// cleared type report the same time.
        /// </summary>
        private DateTime m_dateMonitor; //モニタリング時刻
        private DateTime m_dateMeasure; //測定時刻
        private DateTime m_dateDark; //暗電流補正時刻
        private DateTime m_dateRef; //標準光測定時刻


        /// <summary>
        /// The display and X-axis lists are not created here; they stay null until their setters
        /// run.
        /// </summary>
        private ArrayList m_aryDispData;
        private ArrayList m_aryDispRefData;

        private ArrayList m_aryXDataPixel;      //Ｘ軸データPixel
        private ArrayList m_aryXDataWaveLength; //Ｘ軸データWaveLength

        // コンストラクタ
        public ImageData()
        {
            m_arylstMonitorData = new ArrayList();
            m_arylstMeasureData = new ArrayList();
            m_arylstDarkData = new ArrayList();
            m_arylstRefData = new ArrayList();

            m_dateMonitor = new DateTime();
            m_dateMeasure = new DateTime();
            m_dateDark = new DateTime();
            m_dateRef = new DateTime();
        }

        // データ追加
        public void AddData(UInt16[] aryusData, DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング

                    // モニタリングデータ数が100を超えた場合はクリア
                    if (m_arylstMonitorData.Count > 100)
                    {
                        m_arylstMonitorData.Clear();
                    }
                    
                    m_arylstMonitorData.Add(aryusData);

                    break;
                case DataType.MEASURE: // 測定

                    m_arylstMeasureData.Add(aryusData);
                    break;

                case DataType.DARK: // 暗電流補正

                    m_arylstDarkData.Add(aryusData);
                    break;

                case DataType.REFERENCE: // 基準(R値)

                    m_arylstRefData.Add(aryusData);
                    break;

                default:
                    break;
            }
        }

        // 日時情報を記録
        public void SetDataNowDate(DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    m_dateMonitor = DateTime.Now;
                    break;
                case DataType.MEASURE: // 測定
                    m_dateMeasure = DateTime.Now;
                    break;
                case DataType.DARK: // 暗電流補正
                    m_dateDark = DateTime.Now;
                    break;
                case DataType.REFERENCE: // 基準
                    m_dateRef = DateTime.Now;
                    break;

                default:
                    break;
            }
        }
        // 日時情報を記録
        public void SetDataDate(DataType stDataType, DateTime dtDate)
        {
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    m_dateMonitor = dtDate;
                    break;
                case DataType.MEASURE: // 測定
                    m_dateMeasure = dtDate;
                    break;
                case DataType.DARK: // 暗電流補正
                    m_dateDark = dtDate;
                    break;
                case DataType.REFERENCE: // 基準
                    m_dateRef = dtDate;
                    break;

                default:
                    break;
            }
        }

        // 日時情報を取得
        public DateTime GetDataDate(DataType stDataType)
        {
            // An unknown type returns 0 ticks, the same as a type that was never stamped or was
            // cleared.
            DateTime dateRet = new DateTime();
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    dateRet = m_dateMonitor;
                    break;
                case DataType.MEASURE: // 測定
                    dateRet = m_dateMeasure;
                    break;
                case DataType.DARK: // 暗電流補正
                    dateRet = m_dateDark;
                    break;
                case DataType.REFERENCE: // 基準
                    dateRet = m_dateRef;
                    break;

                default:
                    break;
            }

            return dateRet;
        }

        // クリア
        public void ClearData(DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    m_arylstMonitorData.Clear();
                    m_dateMonitor = new DateTime(0);
                    break;
                case DataType.MEASURE: // 測定
                    m_arylstMeasureData.Clear();
                    m_dateMeasure = new DateTime(0);
                    break;
                case DataType.DARK: // 暗電流補正
                    m_arylstDarkData.Clear();
                    m_dateDark = new DateTime(0);
                    break;
                case DataType.REFERENCE: // 基準
                    m_arylstRefData.Clear();
                    m_dateRef = new DateTime(0);
                    break;
                default:
                    break;
            }
        }

        // データカウント
        public int GetDataCount(DataType stDataType)
        {
            int ret = 0;
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    ret = m_arylstMonitorData.Count;
                    break;
                case DataType.MEASURE: // 測定
                    ret = m_arylstMeasureData.Count;
                    break;
                case DataType.DARK: // 暗電流補正
                    ret = m_arylstDarkData.Count;
                    break;
                case DataType.REFERENCE: // 基準
                    ret = m_arylstRefData.Count;
                    break;

                default:
                    break;
            }

            return ret;
        }

        // 全データ取得
        public void GetAllData(ref ArrayList arylstData, DataType stDataType)
        {
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    arylstData = m_arylstMonitorData;
                    break;
                case DataType.MEASURE: // 測定
                    arylstData = m_arylstMeasureData;
                    break;
                case DataType.DARK: // 暗電流補正
                    arylstData = m_arylstDarkData;
                    break;
                case DataType.REFERENCE: // 基準
                    arylstData = m_arylstRefData;
                    break;

                default:
                    break;
            }
        }

        // 最新データ取得
        public bool GetNewData(ref UInt16[] aryusData, DataType stDataType)
        {
            int cnt = 0;
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    cnt = m_arylstMonitorData.Count;
                    if (cnt < 1)
                    {
                        aryusData = null;
                        return false;
                    }
                    // The frame returned is the same array that was added.
                    aryusData = (UInt16[])(m_arylstMonitorData[cnt - 1]);
                    
                    break;

                case DataType.MEASURE: // 測定
                    cnt = m_arylstMeasureData.Count;
                    if (cnt < 1)
                    {
                        aryusData = null;
                        return false;
                    }
                    aryusData = (UInt16[])(m_arylstMeasureData[cnt - 1]);
                    
                    break;

                case DataType.DARK: // 暗電流補正
                    cnt = m_arylstDarkData.Count;
                    if (cnt < 1)
                    {
                        aryusData = null;
                        return false;
                    }
                    aryusData = (UInt16[])(m_arylstDarkData[cnt - 1]);
                    
                    break;

                case DataType.REFERENCE: // 基準
                    cnt = m_arylstRefData.Count;
                    if (cnt < 1)
                    {
                        aryusData = null;
                        return false;
                    }
                    aryusData = (UInt16[])(m_arylstRefData[cnt - 1]);
                    
                    break;

                default:
                    return false;
            }

            return true;
        }

        // 平均データ取得
        public UInt16[] GetAverageData(DataType stDataType)
        {
            UInt16[] prevData = null;

            int cnt = 0;
            double[] dAverage = null;
            switch (stDataType)
            {
                case DataType.MONITOR: // モニタリング
                    cnt = m_arylstMonitorData.Count;
                    if (cnt >= 1)
                    {
                        prevData = (UInt16[])(m_arylstMonitorData[0]);
                        // The sum array is sized from the first frame, so no later frame may be
                        // longer than it, or the index runs out of range.
                        dAverage = new double[prevData.Length];
                        for (int i = 0; i < prevData.Length; i++ )
                        {
                            dAverage[i] = prevData[i];
                        }
                        // Starting at 1 skips the first frame, which is already copied into the
                        // sums.
                        for (int i = 1;i < cnt; i++)
                        {
                            prevData = (UInt16[])(m_arylstMonitorData[i]);

                            for (int j = 0; j < prevData.Length; j++)
                            {
                                dAverage[j] += prevData[j];
                            }
                        }
                        // The result length is taken from the last frame read, which matches the
                        // sum array only when all frames have equal length.
                        prevData = new UInt16[prevData.Length];
                        for(int j=0;j < prevData.Length; j++)
                        {
                            // A mean of UInt16 values cannot exceed 65535, so the truncating cast
                            // never wraps.
                            prevData[j] = (UInt16)(dAverage[j]/cnt);
                        }
                    }

                    break;

                case DataType.MEASURE: // 測定
                    cnt = m_arylstMeasureData.Count;
                    if (cnt >= 1)
                    {
                        prevData = (UInt16[])(m_arylstMeasureData[0]);
                        dAverage = new double[prevData.Length];
                        for (int i = 0; i < prevData.Length; i++)
                        {
                            dAverage[i] = prevData[i];
                        }
                        for (int i = 1; i < cnt; i++)
                        {
                            prevData = (UInt16[])(m_arylstMeasureData[i]);

                            for (int j = 0; j < prevData.Length; j++)
                            {
                                dAverage[j] += prevData[j];
                            }
                        }
                        prevData = new UInt16[prevData.Length];
                        for (int j = 0; j < prevData.Length; j++)
                        {
                            prevData[j] = (UInt16)(dAverage[j]/cnt);
                        }
                    }

                    break;

                case DataType.DARK: // 暗電流補正
                    // Same averaging as MONITOR, applied to the DARK list.
                    cnt = m_arylstDarkData.Count;
                    if (cnt >= 1)
                    {
                        prevData = (UInt16[])(m_arylstDarkData[0]);
                        dAverage = new double[prevData.Length];
                        for (int i = 0; i < prevData.Length; i++)
                        {
                            dAverage[i] = prevData[i];
                        }
                        for (int i = 1; i < cnt; i++)
                        {
                            prevData = (UInt16[])(m_arylstDarkData[i]);

                            for (int j = 0; j < prevData.Length; j++)
                            {
                                dAverage[j] += prevData[j];
                            }
                        }
                        prevData = new UInt16[prevData.Length];
                        for (int j = 0; j < prevData.Length; j++)
                        {
                            prevData[j] = (UInt16)(dAverage[j]/cnt);
                        }
                    }

                    break;

                case DataType.REFERENCE: // 基準
                    cnt = m_arylstRefData.Count;
                    if (cnt >= 1)
                    {
                        prevData = (UInt16[])(m_arylstRefData[0]);
                        dAverage = new double[prevData.Length];
                        for (int i = 0; i < prevData.Length; i++)
                        {
                            dAverage[i] = prevData[i];
                        }
                        for (int i = 1; i < cnt; i++)
                        {
                            prevData = (UInt16[])(m_arylstRefData[i]);

                            for (int j = 0; j < prevData.Length; j++)
                            {
                                dAverage[j] += prevData[j];
                            }
                        }
                        prevData = new UInt16[prevData.Length];
                        for (int j = 0; j < prevData.Length; j++)
                        {
                            prevData[j] = (UInt16)(dAverage[j]/cnt);
                        }
                    }

                    break;

                default:
                    break;
            }

            return prevData;
        }

        // Ｘ軸情報記録
        public void SetXaxisData(ArrayList pAryXDataPixel, ArrayList pAryXDataWaveLength)
        {
            m_aryXDataPixel = pAryXDataPixel;
            m_aryXDataWaveLength = pAryXDataWaveLength;
        }
        // Ｘ軸情報取得
        public void GetXaxisData(ref ArrayList pAryXDataPixel, ref ArrayList pAryXDataWaveLength)
        {
            pAryXDataPixel      = m_aryXDataPixel;
            pAryXDataWaveLength = m_aryXDataWaveLength;
        }

        // 表示データを記録
        public void SetDispData(ArrayList pAryDispData)
        {
            m_aryDispData = pAryDispData;
        }

        // 表示データを取得
        public void GetDispData(ref ArrayList pAryDispData)
        {
            pAryDispData = m_aryDispData;
        }

        // 表示データを記録
        public void SetDispRefData(ArrayList pAryDispRefData)
        {
            m_aryDispRefData = pAryDispRefData;
        }

        // 表示データを取得
        public void GetDispRefData(ref ArrayList pAryDispRefData)
        {
            pAryDispRefData = m_aryDispRefData;
        }
    }
}
