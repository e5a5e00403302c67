/*
 * Writes measurement records supplied by caller delegates to a text file at the path set in the
 * constructor. Export stores the delegates in fields, switches to the wait cursor, opens the file
 * and passes the writer to WriteData. WriteData walks the records from the highest index down to
 * zero and writes only those of one data type. It emits header lines whenever the point type or
 * track angle changes, and turns each record into one or two coordinate lines depending on its
 * flags. WriteData reads only fields that Export sets, so Export must run first.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Reporting
{
    /// <summary>
    /// FLT形式で出力する
    /// </summary>
    public sealed class ReportExporter
    {

        #region 定数
        /// <summary>
        /// 単位グループ：経度緯度
        /// </summary>
        private const int UnitGroupLonLat = 4;

        /// <summary>
        /// Only records whose state getter reports this data type are written; every other record
        /// is skipped.
        /// </summary>
        private const int TargetDataType = 306;

        #endregion 定数

        #region フィールド
        /// <summary>
        /// Set once by the constructor; opening a StreamWriter on it creates the file or overwrites
        /// an existing one.
        /// </summary>
        private string m_savePath;
        private PointCountGetter m_pointCountGetter;
        private PointDetailedCallback m_pointDetailedCallback;
        private DatumCountGetter m_datumCountGetter;
        private PointRecordCallback m_pointRecordCallback;
        private MeasurementCountGetter m_measurementCountGetter;
        private MeasurementStateGetter m_measurementStateGetter;
        private MeasurementDetailsGetter m_measurementDetailsGetter;
        private MeasurementAnglesGetter m_measurementAnglesGetter;
        private FileNameResolver m_fileNameResolver;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReportExporter(string strSavePath)
        {
            m_savePath = strSavePath;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 経路情報を出力する; Export route information
        /// </summary>
        public bool Export(PointCountGetter pointCountGetter, PointDetailedCallback pointDetailedCallback, DatumCountGetter datumCountGetter, PointRecordCallback pointRecordCallback, MeasurementCountGetter measurementCountGetter, MeasurementStateGetter measurementStateGetter, MeasurementDetailsGetter measurementDetailsGetter, MeasurementAnglesGetter measurementAnglesGetter, FileNameResolver fileNameResolver)
        {
            // The delegates are kept in fields because WriteData takes only the writer; each call
            // to Export replaces the whole set.
            m_pointCountGetter = pointCountGetter;
            m_pointDetailedCallback = pointDetailedCallback;
            m_datumCountGetter = datumCountGetter;
            m_pointRecordCallback = pointRecordCallback;
            m_measurementCountGetter = measurementCountGetter;
            m_measurementStateGetter = measurementStateGetter;
            m_measurementDetailsGetter = measurementDetailsGetter;
            m_measurementAnglesGetter = measurementAnglesGetter;
            m_fileNameResolver = fileNameResolver;

            //マウスカーソル砂時計
            System.Windows.Forms.Cursor oldCursor = Cursor.Current;
            // The previous cursor is saved first so the finally block can restore it even when
            // writing throws.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The initial true is always replaced, either by the result of WriteData or by false
            // in the catch block.
            bool result = true;
            StreamWriter writer = null;

            try
            {
                writer = new StreamWriter(m_savePath);
                result = WriteData(writer);
            }
            catch (Exception ex)
            {
                // Any failure, including an unwritable path or an exception thrown inside a
                // delegate, is shown as its message text and returns false; lines already written
                // stay in the file because Close flushes them.
                DialogResult dr = MessageBox.Show(ex.Message);
                result = false;
            }
            finally
            {
                Cursor.Current = oldCursor;
                // writer is still null when the StreamWriter constructor itself threw, so only an
                // opened file is closed.
                if (writer != null)
                    writer.Close();
            }

            return result;
        }

        /// <summary>
        /// データを出力する; Output data
        /// </summary>
        private bool WriteData(StreamWriter writer)
        {
            bool blnResult;
            int intLoopKey, intLoopMax, intDataMemory;
            string stringRouteName, stringPointName, stringPointType, strDescLine, reportName;
            double doubleGeoX, doubleGeoY, doubleGeoZ, doubleTrackAngle, doubleHoldTime, doubleEndGeoX, doubleEndGeoY, doubleEndGeoZ, doubleRnp25, doublePEN25, doublePEN, doublePEN05, doublePEN025;
            DateTime dtTime;
            uint snum, line;
            bool blnIsVirtualPoint = false;
            bool blnIsError;

            blnResult = false;

            Point3D SB;
            Point3D SB2;

            // If the point count getter or any of the six delegates checked below is null, nothing
            // is written and false is returned, leaving the newly created file empty.
            if (m_pointCountGetter != null)
            {
                if (m_pointDetailedCallback != null && m_datumCountGetter != null && m_pointRecordCallback != null
                        && m_measurementCountGetter != null && m_measurementStateGetter != null && m_measurementDetailsGetter != null)
                {
                    // These two hold the point type and track angle of the last header written;
                    // the starting values "" and -1 force a header before the first written record
                    // unless that record has exactly an empty type and an angle of -1.
                    string strPloygonName = "";
                    double dblAreaUpper = -1;

                    //情報数を求める
                    m_measurementCountGetter(out intLoopMax);
                    // Indexes run from intLoopMax - 1 down to 0, so records appear in reverse
                    // index order; a count of zero or less writes nothing and still returns true.
                    for (int i = intLoopMax - 1; i >= 0; i--)
                    {
                        m_measurementStateGetter(i, out intDataMemory, out intLoopKey);
                        if (intDataMemory == TargetDataType)
                        {
                            // This call overwrites intDataMemory with its last out parameter, so
                            // the comparison with 5 below tests that value, not the one from the
                            // state getter.
                            m_measurementDetailsGetter(i, true, out snum, out line, out stringRouteName, out stringPointName, out stringPointType, out strDescLine, out doubleGeoX, out doubleGeoY, out doubleGeoZ, out doubleHoldTime, out doubleTrackAngle, out doubleRnp25, out blnIsVirtualPoint, out blnIsError, out dtTime, out SB, out SB2, out reportName, out doublePEN025, out doublePEN05, out doublePEN, out doublePEN25, out intDataMemory);
                            // Records flagged as errors are dropped without writing anything and
                            // without changing the header tracking.
                            if (blnIsError == false)
                            {
                                // Example: records with type A and angle 10, then A and 10, then B
                                // and 10 produce a header before the first and third records only.
                                if (stringPointType != strPloygonName || doubleTrackAngle != dblAreaUpper)
                                {
                                    strPloygonName = stringPointType;
                                    dblAreaUpper = doubleTrackAngle;
                                    writer.WriteLine(EmbeddedStrings.GetString(9) + stringPointType);
                                    writer.WriteLine(doubleTrackAngle.ToString(EmbeddedStrings.GetString(4)));
                                }
                                // Only bit 4 of the key matters: a key of 6 gives 6 & 4 = 4 and
                                // takes this branch, while a key of 3 gives 0 and falls through.
                                if ((intLoopKey & UnitGroupLonLat) == UnitGroupLonLat)
                                {
                                    // Fields are written as Z, X, Y and hold time, the first two
                                    // with one format and the last two with another; this line
                                    // differs from the final branch only by its leading prefix.
                                    writer.WriteLine(EmbeddedStrings.GetString(12) + stringRouteName + EmbeddedStrings.GetString(15) + doubleGeoZ.ToString(EmbeddedStrings.GetString(18))
                                    + EmbeddedStrings.GetString(15) + doubleGeoX.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(15) + doubleGeoY.ToString(EmbeddedStrings.GetString(4))
                                    + EmbeddedStrings.GetString(15) + doubleHoldTime.ToString(EmbeddedStrings.GetString(4)));
                                }
                                else if (intDataMemory == 5)
                                {
                                    // The angles getter replaces the start coordinates read above
                                    // and supplies end coordinates, so this record produces two
                                    // lines, start then end, sharing the route name and hold time.
                                    m_measurementAnglesGetter(i, out doubleGeoX, out doubleGeoY, out doubleGeoZ, out doubleEndGeoX, out doubleEndGeoY, out doubleEndGeoZ);
                                    writer.WriteLine(stringRouteName + EmbeddedStrings.GetString(15) + doubleGeoZ.ToString(EmbeddedStrings.GetString(18))
                                    + EmbeddedStrings.GetString(15) + doubleGeoX.ToString(EmbeddedStrings.GetString(18))
                                    + EmbeddedStrings.GetString(15) + doubleGeoY.ToString(EmbeddedStrings.GetString(4))
                                    + EmbeddedStrings.GetString(15) + doubleHoldTime.ToString(EmbeddedStrings.GetString(4)));

                                    writer.WriteLine(stringRouteName + EmbeddedStrings.GetString(15) + doubleEndGeoZ.ToString(EmbeddedStrings.GetString(18))
                                        + EmbeddedStrings.GetString(15) + doubleEndGeoX.ToString(EmbeddedStrings.GetString(18))
                                        + EmbeddedStrings.GetString(15) + doubleEndGeoY.ToString(EmbeddedStrings.GetString(4))
                                        + EmbeddedStrings.GetString(15) + doubleHoldTime.ToString(EmbeddedStrings.GetString(4)));
                                }
                                else
                                {
                                    writer.WriteLine(stringRouteName + EmbeddedStrings.GetString(15) + doubleGeoZ.ToString(EmbeddedStrings.GetString(18))
                                   + EmbeddedStrings.GetString(15) + doubleGeoX.ToString(EmbeddedStrings.GetString(18)) + EmbeddedStrings.GetString(15) + doubleGeoY.ToString(EmbeddedStrings.GetString(4))
                                   + EmbeddedStrings.GetString(15) + doubleHoldTime.ToString(EmbeddedStrings.GetString(4)));
                                }
                            }
                        }
                    }

                    // Success is reported even when no record matched the data type.
                    blnResult = true;
                }
            }

            return blnResult;
        }
        #endregion
    }
}
