/*
 * Writes one text line per point record to a file, taking the record count from a scale getter
 * delegate and each record from a row reader delegate. Export checks both delegates, switches to
 * the wait cursor, overwrites the file at the constructor's path and walks the records in
 * ascending index order. Each line joins the type, the three coordinates of a Point3D, the
 * latitude and longitude as degrees-minutes-seconds text and the height.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Reporting
{
    /// <summary>
    /// FLT形式で経路情報を出力する
    /// </summary>
    public sealed class TextExporter
    {
        #region フィールド
        private string m_savePath;
        private ScaleGetter m_scaleGetter;
        private PointRecordProvider m_rowReader;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="strSavePath">保存先のパス; Save destination path</param>
        public TextExporter(string strSavePath)
        {
            m_savePath = strSavePath;
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 経路情報を出力する; Export route information
        /// </summary>
        public bool Export(ScaleGetter scaleGetter, PointRecordProvider rowReader)
        {
            // False is returned without touching the cursor or creating the file when either
            // delegate is null.
            bool result = false;
            m_scaleGetter = scaleGetter;
            m_rowReader = rowReader;

            //マウスカーソル砂時計
            if (m_scaleGetter != null)
            {
                if (m_rowReader != null)
                {
                    System.Windows.Forms.Cursor oldCursor = Cursor.Current;
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    StreamWriter writer = null;

                    try
                    {
                        // An existing file at the path is overwritten.
                        writer = new StreamWriter(m_savePath);
                        string stringName;
                        string stringLine = "";
                        PointXYZ objectSector;
                        GpsPosition objectPosition;
                        Point3D objectAero;
                        string stringType;
                        double doubleMinAltitude;
                        double doubleMaxAltitude;
                        bool blnAltitudeUnlimitedFlag;
                        bool blnIsVirtual;

                        //情報数を求める
                        double doubleScale;
                        // The returned count bounds the loop, so zero or a negative count leaves
                        // an empty file and still returns true.
                        int intLoopMax = m_scaleGetter(out doubleScale);

                        //FLTファイルに書き込む
                        for (int i = 0; i < intLoopMax; i++)
                        {
                            bool blnIsError = m_rowReader(i, out stringName, out objectSector, out objectPosition, out stringType, out objectAero, out doubleMinAltitude, out doubleMaxAltitude, out blnAltitudeUnlimitedFlag, out blnIsVirtual);

                            //書き込み用のテキストを作成する
                            string stringPosY = AngleFormatter.Format(objectPosition.Latitude, AngleUnit.DegreesMinutesSeconds, 9, false, false);
                            // Latitude and longitude go through the same formatter with 9 as the
                            // third argument, differing only in the fourth argument, which is true
                            // for longitude and false for latitude.
                            string stringPosX = AngleFormatter.Format(objectPosition.Longitude, AngleUnit.DegreesMinutesSeconds, 9, true, false);
                            // Seven fields are joined with one separator string, and the three
                            // Point3D values and the height share one number format.
                            stringLine = stringType + EmbeddedStrings.GetString(1) + objectAero.X.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1)
                                        + objectAero.Y.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1)
                                        + objectAero.Z.Value.ToString(EmbeddedStrings.GetString(4)) + EmbeddedStrings.GetString(1)
                                        + stringPosY + EmbeddedStrings.GetString(1) + stringPosX + EmbeddedStrings.GetString(1)
                                        + objectPosition.Height.ToString(EmbeddedStrings.GetString(4));

                            //テキストをFLTファイルに出力する
                            writer.WriteLine(stringLine);
                        }

                        // Reached only after every record is written; an exception from a
                        // delegate, the formatter or the writer skips this and leaves result
                        // false, with earlier lines kept in the file once Close flushes them.
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        DialogResult dr = MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        // The cursor is restored and the file closed on both success and failure.
                        Cursor.Current = oldCursor;
                        if (writer != null) writer.Close(); writer = null;
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
