/*
 * Reads a CTB file through CTBParser and either shows its rows in a message box or returns them as
 * a list of string arrays. Each entry point builds a parser for the given file name, calls
 * GetParsed, and treats an empty result as a bad format by throwing "ERR_BADFILEFORMAT".
 * Exceptions are caught in the same method and shown in an error dialog rather than passed on to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace Realtime.AutoCAD.CTBReader
{
    public class TestClass
    {
        public void TestMethod(string fileName)
        {
            try
            {
                List<string[]> ctbData = new List<string[]>();
                // The using block disposes the parser as soon as GetParsed has returned.
                using (CTBParser parser = new CTBParser(fileName))
                {
                    ctbData = parser.GetParsed();
                }

                if (ctbData.Count == 0)
                {
                    // Thrown only so the catch below shows this code in the error dialog.
                    throw new Exception("ERR_BADFILEFORMAT");
                }
                string resultMsg = string.Empty;
                // Each row becomes one comma-joined line, so rows {"1","Red"} and {"2","Blue"}
                // give "1,Red" and "2,Blue" on separate lines.
                for (int i = 0; i <= ctbData.Count - 1; i++)
                {
                    if (resultMsg == string.Empty)
                    {
                        resultMsg = string.Join(",", ctbData[i]) + Environment.NewLine;
                    }
                    else
                    {
                        resultMsg += string.Join(",", ctbData[i]) + Environment.NewLine;
                    }
                }
                MessageBox.Show(resultMsg);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public List<String[]> TestMethod3(string fileName)
        {
            List<string[]> ctbData = new List<string[]>();

            try
            {
                CTBParser parser = new CTBParser(fileName);
                ctbData = parser.GetParsed();

                if (ctbData.Count == 0)
                {
                    throw new Exception("ERR_BADFILEFORMAT");
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // After a caught failure the caller still gets ctbData: the empty initial list if
            // GetParsed threw, or the empty parsed list.
            return ctbData;
        }
    }

    public class Output
    {
        public List<String[]> getCTBList(string pstrFileName)
        {
            List<string[]> ctbData = new List<string[]>();

            try
            {
               
                CTBParser parser = new CTBParser(pstrFileName);
                ctbData = parser.GetParsed();

                if (ctbData.Count == 0)
                {
                    throw new Exception("ERR_BADFILEFORMAT");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Same as TestMethod3: errors are shown, not rethrown, and the empty list is returned.
            return ctbData;
        }
    }
}
