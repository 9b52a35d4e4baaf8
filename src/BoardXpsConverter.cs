using System.Runtime.InteropServices;
using System.IO;

namespace BoardXpsConverter
{
    class Program
    {
        private const int OAK_Set_Output = 2101; // Set Output File Format.
        private const int OAK_Set_Input = 2102; // Set Input File Both XPS and PRN are available.
        private const int OAK_Set_DPI = 2103; // Set DPI.
        private const int OAK_Set_ColorDepth = 2104; // Set Color channel count Only available if output is TIFF or BMP.
        private const int OAK_Set_PDFInfo = 2105; // Add PDF Information Only available if output is PDF.
        private const int OAK_Set_PDFEncrypt = 2106; // Set PDF Security Only available if output is PDF.
        private const int OAK_Set_Compression = 2108;	// Set PDF Image Compression Flate or JPEG Only available if output is PDF.
        private const int OAK_Set_Quality = 2109;		// Set PDF Internal Image Compression Level Only available if output is PDF.

        private const int OAK_FILE_PDF = 100;

        private const string OAK_PDFInfo_TITLE = "title";		// Notice : insert two lower case
        private const string OAK_PDFInfo_SUBJECT = "subject";	// Notice : insert two lower case
        private const string OAK_PDFInfo_AUTHOR = "author";	// Notice : insert two lower case
        private const string OAK_PDFInfo_KEYWORDS = "keywords";	// Notice : insert two lower case
        private const string OAK_PDFInfo_APPLICATION = "creator";	// Notice : insert two lower case

        [DllImport("xpstopdf", CallingConvention = CallingConvention.StdCall)]
        public static extern int oakBegin();

        [DllImport("xpstopdf", CallingConvention = CallingConvention.StdCall)]
        public static extern int oakEnd(int nHandle);

        [DllImport("xpstopdf", CallingConvention = CallingConvention.StdCall)]
        public static extern int oakExport(int nHandle);

        [DllImport("xpstopdf", CallingConvention = CallingConvention.StdCall)]
        public static extern int oakSetOption(int nHandle, int nIndex, int nValue1, int nValue2, string lpValue1, string lpValue2);

        [DllImport("xpstopdf", CallingConvention = CallingConvention.StdCall)]
        public static extern int oakGetOption(int nHandle, int nIndex, int nValue1, int nValue2, string lpValue1, string lpValue2);

        static void Main(string[] args)
        {
            string strInPut;
            string strOutPut;

            // Any count other than exactly two arguments falls back to the fixed test file names.
            if (args.Length == 2)
            {
                strInPut = args[0];
                strOutPut = args[1];
            }
            else
            {
				// Copy the "Original.xps" file to test.xps so that the original file is not damaged.
                try
                {
                    // This overwrites test.xps on every run. A failed copy is ignored, and
                    // conversion still runs on whatever test.xps exists.
                    File.Copy("Original.xps", "test.xps", true);
                }
                catch
                {
                }
				strInPut = "test.xps";
				strOutPut = "test.pdf";
			}

            int nHandle;
            int xdpi, ydpi;

            xdpi = ydpi = 600;

			// nHandle is used when setting the file name and resolution

			nHandle = oakBegin();
			// A zero handle means no conversion is attempted and no files are deleted or renamed.
			if (nHandle != 0)
			{
				// The converter writes to a temporary ".exp" name, so the final output name
				// appears only after the rename below succeeds.
				oakSetOption(nHandle, OAK_Set_Output, OAK_FILE_PDF, 0, strOutPut + ".exp", null);
				oakSetOption(nHandle, OAK_Set_DPI, xdpi, ydpi, null, null);
				oakSetOption(nHandle, OAK_Set_Input, 0, 0, strInPut, null);
				oakExport(nHandle);
				oakEnd(nHandle);

				// Once the export has written its file, delete the input file and give the output its final name.

				try
				{
					// The input is deleted only when the ".exp" output exists. With two arguments
					// this removes the caller's own input file.
					if (File.Exists(strOutPut + ".exp"))
						File.Delete(strInPut);
				}
				catch
				{
				}
				try
				{
					// The overwrite flag replaces any existing output. If the move fails, the
					// error is ignored and the ".exp" file stays.
					File.Move(strOutPut + ".exp", strOutPut, true);
				}
				catch
				{
				}
			}
        }
    }
}
