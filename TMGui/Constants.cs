namespace TMGui
{
	public class Constants
	{
		/// <summary>
		/// Returns the path to the user-specific semi-permanent folder that this application
		/// can use to store whatever it wants.
		/// </summary>
		public static string DataPath
		{
			get	{	return _DataPath;	}
		}

        /// <summary>
        /// Returns the path from which the app is started up
        /// </summary>
        public static string AppPath
        {
            get { return _AppPath; }
        }

		/// <summary>
		/// Returns the expected header signature in a compressed file
		/// </summary>
		public static byte[] CompressedFileHeader
		{
			get	{	return _CompressedFileHeader;	}
		}

		private Constants()
		{}

        /// <summary>
        /// Filled when the class is first used; the folder comes from Windows Forms and depends on
        /// the application's company, product and version.
        /// </summary>
        private static string _DataPath = System.Windows.Forms.Application.UserAppDataPath;

        private static string _AppPath = System.Windows.Forms.Application.StartupPath;

        /// <summary>
        /// Sixteen bytes, three text fields each ended with zero bytes, that the class summary
        /// calls the signature expected at the start of a compressed file. The getter returns this
        /// same array, so a caller who changes it changes it for everyone.
        /// </summary>
        private static byte[] _CompressedFileHeader = {
            (byte) 'f', (byte) 'e', (byte) 's', (byte) '\0',
            (byte) 't', (byte) 'm', (byte) 'd', (byte) '\0',
            (byte) 'L', (byte) 'Z', (byte) 'N', (byte) 'T',
            (byte) '1', (byte) '\0', (byte) '\0', (byte) '\0'
        };
	}
}
