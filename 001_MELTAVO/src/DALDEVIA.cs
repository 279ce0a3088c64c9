#region usings

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

#endregion

namespace MELTAVO
{
	/// <summary>
	/// S format Read and Check Class
	/// </summary>
	internal class SformatFile
	{
		/// <summary>
		/// The checked range must sum to this value when the sum is taken with 16-bit wraparound.
		/// </summary>
		public const uint CHECK_SUM_VALUE = 0xffff;

		public uint GetDataSize()
		{
			return m_dwDataSize;
		}
		
		public bool GetFirmVersion( uint dwAddress, ref long dwMajor, ref long dwMinor )
		{
			// ReadSfile must have succeeded before this call, and dwAddress+1 must lie inside the
			// buffer. An index outside it throws and is not caught here. Success always returns
			// true.
			dwMajor = m_pRomBuffer[dwAddress];
			dwMinor = m_pRomBuffer[dwAddress+1];
			return true;
		}
	
	
		/// <summary>
		/// Range checksum 
		/// </summary>
		/// <param name="dwStart">[in]Top address of a checksum range</param>
		/// <param name="dwEnd">[in]Terminal address of a checksum range</param>
		/// <returns>Checksum result</returns>
		public bool CheckFileSum( uint dwStart,uint dwEnd )
		{
			uint idx;
			ushort CheckSum = 0;
			ushort Value = 0;
			try
			{
				// Words are read big-endian from dwStart, dwStart+2 and so on, and dwEnd is
				// exclusive. A range that runs past the buffer throws and is reported as false.
				// For example, 0x1234 + 0xEDCB sums to 0xFFFF and passes.
				for( idx = dwStart; idx < dwEnd; idx+=2 ){
					char[] temp = new char[2];
					Array.Copy( m_pRomBuffer, idx, temp, 0, 2 );
					Value = ChngType.AryCharToShort(temp);
					// This ushort addition wraps modulo 0x10000.
					CheckSum += Value;
				}
			}
			catch( Exception ){
				return false;
			}
			if( CheckSum != CHECK_SUM_VALUE ){
				return false;
			}
			return true;
		}

		/// <summary>
		/// S-Format Read
		/// </summary>
		/// <param name="pFileName">[in] S-Format File Path</param>
		/// <param name="dwBufferSize">[in] Buffer size (combination of boot program and firmware file is the maximum already)</param>
		/// <returns>Read state</returns>
		public bool ReadSfile( string pFileName,  uint dwBufferSize)
		{
			// Each read starts from a fresh buffer and a zero data size, so nothing from an
			// earlier file carries over.
			if(m_pRomBuffer != null){
				m_pRomBuffer = null;
			}
			m_dwDataSize = 0;

			try
			{
				m_pRomBuffer = new char [dwBufferSize];
			}
			catch(OutOfMemoryException){
				return false;
			}

			try
			{
				if( ! File.Exists( pFileName ) ){
					return false;
				}
				StreamReader	sr =
					new StreamReader( new FileStream( pFileName, FileMode.Open, FileAccess.Read ) );
				uint i;
				if( m_pRomBuffer == null ){
					return false;
				}
				// The buffer is filled with 0xFF before parsing, so addresses that no record
				// covers read as 0xFF.
				for(i=0; i<dwBufferSize; i++){
					m_pRomBuffer[i] = (char)0xFF;
				}
				if( sr == null ){
					return false;
				}
				
				string	pBuffer = sr.ReadLine();
				// Reading stops at the first empty line, so any records after a blank line are not
				// loaded. A record that cannot be read fails the whole file.
				while( pBuffer != null && pBuffer != string.Empty )
				{
					if( ! ReadSfileLine( pBuffer ) ){
						sr.Close();
						return false;
					}
					pBuffer = sr.ReadLine();
				}
				sr.Close();
			}
			catch( Exception ){
				return false;
			}
		
			return true;
		}
		
		// Constractor
		public SformatFile(){

		}

		// Destractor
		~SformatFile(){
			if(m_pRomBuffer != null){
				m_pRomBuffer = null;
			}
		}
		
		#region Buffer

		private char[]  m_pRomBuffer;
		private uint    m_dwDataSize;

		#endregion

		#region file function
		
		/// <summary>
		///S-Format 1 line Read
		/// </summary>
		/// <param name="pBuffer">[in]Line buffer</param>
		/// <returns>State of readout</returns>
		private bool ReadSfileLine(string pBuffer)
		{
			bool	bRet = false;
			ushort	usRecordLength = 0;
			ushort	i;
			ushort	usAddressSize;
			uint	dwAddress = 0;
			ushort	sData;
			string	strBuffer = "";

			try
			{
				// A line that does not start with 'S' returns false and writes nothing.
				if( pBuffer[0] == 'S' )
				{
					strBuffer += pBuffer[2];
					strBuffer += pBuffer[3];
					usRecordLength = ushort.Parse(	
										strBuffer,	
										System.Globalization.NumberStyles.AllowHexSpecifier );
					strBuffer = string.Empty;
					strBuffer += pBuffer[4];
					strBuffer += pBuffer[5];
					strBuffer += pBuffer[6];
					strBuffer += pBuffer[7];
					// S1, S2 and S3 carry 16-, 24- and 32-bit addresses. The other record types,
					// including unknown ones, return true and leave the buffer unchanged.
					switch( pBuffer[1] )
					{
						case '1':
							usAddressSize = 2;
							dwAddress = uint.Parse( 
								strBuffer, 
								System.Globalization.NumberStyles.AllowHexSpecifier );
							break;
						case '2':
							strBuffer += pBuffer[8];
							strBuffer += pBuffer[9];
							usAddressSize = 3;
							dwAddress = uint.Parse( 
								strBuffer, 
								System.Globalization.NumberStyles.AllowHexSpecifier );
							break;
						case '3':
							strBuffer += pBuffer[8];
							strBuffer += pBuffer[9];
							strBuffer += pBuffer[10];
							strBuffer += pBuffer[11];
							usAddressSize = 4;
							dwAddress = uint.Parse( 
								strBuffer, 
								System.Globalization.NumberStyles.AllowHexSpecifier );
							break;
						case '0':
						case '4':
						case '5':
						case '7':
						case '8':
						case '9':
							bRet = true;
							return bRet;
						default:
							return true;
					}
					// The record length counts address, data and checksum bytes. For S1 with
					// length 0x13, that is 19 - 2 - 1, which leaves 16 data bytes.
					usRecordLength -= (ushort)(usAddressSize+1);
					// Data starts after "S", the type digit, two length digits and two hex digits
					// per address byte. That puts it at index 8 for S1 and index 12 for S3.
					ushort usMoveAddress =(ushort)(usAddressSize*2+4);
					string strWkBuffer ="";
					for( i=0; i<usRecordLength; i++ )
					{
						strWkBuffer ="";
						strWkBuffer += pBuffer[usMoveAddress+i*2];
						strWkBuffer += pBuffer[usMoveAddress+i*2+1];
						sData = ushort.Parse(
							strWkBuffer,
							System.Globalization.NumberStyles.AllowHexSpecifier );
						// Each data byte lands at its record's own address, so dwBufferSize must
						// exceed the highest address in the file. An index past the buffer throws,
						// and this line then reports false.
						m_pRomBuffer[dwAddress+i] = (char)sData;
						strWkBuffer = string.Empty;
					}
					// This counts data bytes read, not the highest address. Overlapping records
					// are counted twice.
					m_dwDataSize += usRecordLength;
					bRet = true;
				}
			}
			catch( Exception )
			{
				return false;
			}
			return bRet;
		}

		#endregion

	}
}
namespace MELTAVO
{
	/// <summary>
	/// Convert Class
	/// </summary>
	internal class ChngType
	{

		public ChngType(){
		}
	
		/// <summary>
		/// Convert double word(4 Byte) char array data into unsigned long format
		/// </summary>
		/// <param name="chr">[in] convert source</param>
		/// <returns>conversion result</returns>
		public static ulong AryCharToLong(char[] chr)
		{
			ulong result;
			result = (ulong)chr[0x00] << 24;
			result += (ulong)chr[0x01] << 16;
			result += (ulong)chr[0x02] << 8;
			result += (ulong)(chr[0x03] );
			return result;
		}

		/// <summary>
		/// Convert array type data of char 2 byte data into ushort
		/// </summary>
		/// <param name="chr">[in] convert source</param>
		/// <returns>conversion result</returns>
		public static ushort AryCharToShort(char[] chr)
		{
			ushort result;
			// This is big-endian: {0x12,0x34} gives 0x1234.
			result = (ushort)(chr[0x00] << 8 );
			result += (ushort)(chr[0x01] );
			return result;
		}
		
		///<summary>
		///char array type conversion into ushort array type
		///</summary>
		///<param name="chr">target data</param>
		///<param name="ArySize">the data number of the conversion target of array</param>
		///<returns>Conversion result</returns>
		public static ushort[] AryCharToAryShort(char[] chr, int ArySize){
			ushort[] result = new ushort[ArySize];
			for(int i=0; i<ArySize; i++){
				// Element i comes from chr[2i] and chr[2i+1], so chr must hold at least ArySize*2
				// elements.
				result[i] = (ushort)(chr[i*2] << 8 );
				result[i] += (ushort)(chr[i*2+1]);
			}
			return result;
		}

		///<summary>
		///Change from char array type to ushort array type
		///</summary>
		///<param name="chr">Origin data</param>
		///<param name="arysht">Address of the array which changed data is stored</param>
		///<param name="ArySize">Data number</param>
		public static void AryCharToAryShort(char[] chr, ushort[] arysht, int ArySize){
			for(int i=0; i<ArySize; i++){
				arysht[i] = (ushort)(chr[i*2] << 8 );
				arysht[i] += (ushort)(chr[i*2+1]);
			}
		}
		

		///<summary>
		///Convert from char array format into long array format
		///</summary>
		///<param name="chr">Origin data</param>
		///<param name="ArySize">Data number</param>
		///<returns>Conversion result</returns>
		public static long[] AryCharToAryLong(char[] chr, int ArySize){
			long[] result = new long[ArySize];
			for(int i=0; i<ArySize; i++){
				// Element i comes from chr[4i] to chr[4i+3], so chr needs ArySize*4 elements.
				result[i] = (long)chr[i*4] << 24;
				result[i] += (long)chr[i*4+1] << 16;
				result[i] += (long)chr[i*4+2] << 8;
				result[i] += (long)(chr[i*4+3] );
			}
			return result;
		}

		///<summary>
		///Change Char array type into String type
		///</summary>
		///<param name="chr">Origin data</param>
		///<param name="length">Data number</param>
		///<returns>conversion result</returns>
		public static string AryCharToString( char[] chr, int length)
		{
			string strWk = new string(chr);
			return strWk;
		}

		///<summary>
		///Change from char array type to string type (ignoring the NULL the character)
		///</summary>
		///<param name="chr">Origin data</param>
		///<param name="length">Data number</param>
		///<returns>Conversion result</returns>
		public static string AryCharToStringNotNull( char[] chr, int length)
		{
			string strWk ="";
			for(int i=0; i<length; i++){
				// Every '\0' is dropped wherever it appears, not only at the end.
				if( chr[i]!=0 ){
					strWk +=	chr[i].ToString();
				}
			}
			return strWk;
		}
		
		[StructLayout( LayoutKind.Explicit )]
		public struct DtoAC
		{
			[FieldOffset(0)] public double l;
			[FieldOffset(0)] public char b0;
			[FieldOffset(1)] public char b1;
			[FieldOffset(2)] public char b2;
			[FieldOffset(3)] public char b3;
			[FieldOffset(4)] public char b4;
			[FieldOffset(5)] public char b5;
			[FieldOffset(6)] public char b6;
			[FieldOffset(7)] public char b7;

		}

		///<summary>
		///Convert Char array type into Double type
		///</summary>
		///<param name="chr">Origin data</param>
		///<returns>conversion result</returns>
		public static double AryCharToDouble( char[] chr)
		{
			DtoAC	dta;
			dta.l = 0.0;
			// Order matters here: each char field is two bytes wide, so each store also writes a
			// zero into the next byte. Storing b0 up to b7 in turn lets every later store
			// overwrite that spill. Each input element must be below 0x100, and chr[0] ends up as
			// the most significant byte of the double.
			dta.b0 = chr[7];
			dta.b1 = chr[6];
			dta.b2 = chr[5];
			dta.b3 = chr[4];
			dta.b4 = chr[3];
			dta.b5 = chr[2];
			dta.b6 = chr[1];
			dta.b7 = chr[0];
		 
			return dta.l;
		}


		///<summary>
		///Convert from unsigned long form to char array format
		///</summary>
		///<param name="lng">Origin data</param>
		///<returns>conversion result</returns>
		public static char[] LongToAryChar(ulong lng)
		{
			char[] result = new char[4];
			result[0] = (char)(lng >> 24 );
			result[1] = (char)(lng >> 16 );
			result[2] = (char)(lng >> 8 );
			result[3] = (char)(lng );
			return result;
		}

		///<summary>
		///Convert from ushort format to char array format
		///</summary>
		///<param name="sht">Origin data</param>
		///<returns>conversion result</returns>
		public static char[] ShortToAryChar(ushort sht)
		{
			char[] result = new char[2];
			result[0] = (char)(sht >> 8 );
			result[1] = (char)(sht );
			return result;
		}

		///<summary>
		///Convert from unsigned long array type into char array type
		///</summary>
		///<param name="lng">Origin data</param>
		///<param name="ArySize">Data number</param>
		///<returns>conversion result</returns>
		public static char[] AryLongToAryChar(ulong[] lng, int ArySize){
			char[] result = new char[ArySize * 4];
			for(int i=0; i<ArySize; i++){
				result[i*4] = (char)(lng[i] >> 24 );
				result[i*4+1] = (char)(lng[i] >> 16 );
				result[i*4+2] = (char)(lng[i] >> 8 );
				result[i*4+3] = (char)(lng[i] );
			}
			return result;
		}
		
		///<summary>
		///Convert from ushort array format to char array format
		///</summary>
		///<param name="sht">Origin data</param>
		///<param name="ArySize">Data number</param>
		///<returns>conversion result</returns>
		public static char[] AryShortToAryChar(ushort[] sht, int ArySize){
			char[] result = new char[ArySize * 2];
			for(int i=0; i<ArySize; i++){
				result[i*2] = (char)(sht[i] >> 8 );
				result[i*2+1] = (char)(sht[i] );
			}
			return result;
		}

		///<summary>
		///Convert from string type into char array type
		///</summary>
		///<param name="str">Origin data</param>
		///<param name="length">Data number</param>
		///<returns>conversion result</returns>
		public static char[] StringToAryChar( string str, int length)
		{
			char[] chr = new char[length];
			Encoding mojicode = Encoding.GetEncoding( "Shift_JIS" );
			
			int byteCount = 0;
			int bytes = mojicode.GetByteCount(str);
			if( bytes > length ){
				byteCount = length;
			}else{
				byteCount = bytes;
			}
			// The number of chars copied is the smallest of length, str.Length and the Shift_JIS
			// byte count of str. Slots left unfilled stay '\0'.
			for(int i=0; i<byteCount && i<str.Length; i++){
				chr[i] = str[i];
			}

			return chr;
		}
		
		///<summary>
		///Convert from Double type into char array type
		///</summary>
		///<param name="dbl">Origin data</param>
		///<returns>conversion result</returns>
		public static char[] DoubleToAryChar( double dbl)
		{
			char[] chr = new char[8];
			DtoAC	dta;
			// Each char field is read below, so C# requires each one to be assigned first. The
			// double store that follows then overwrites bytes 0 to 7.
			dta.b0 = (char)0x20;
			dta.b1 = (char)0x20;
			dta.b2 = (char)0x20;
			dta.b3 = (char)0x20;
			dta.b4 = (char)0x20;
			dta.b5 = (char)0x20;
			dta.b6 = (char)0x20;
			dta.b7 = (char)0x20;
			dta.l = dbl;
			// Each char field read also picks up the following byte as its high half. The mask
			// keeps only the byte at that field's own offset.
			chr[7] = (char)( dta.b0 & 0xff );
			chr[6] = (char)( dta.b1 & 0xff );
			chr[5] = (char)( dta.b2 & 0xff );
			chr[4] = (char)( dta.b3 & 0xff );
			chr[3] = (char)( dta.b4 & 0xff );
			chr[2] = (char)( dta.b5 & 0xff );
			chr[1] = (char)( dta.b6 & 0xff );
			chr[0] = (char)( dta.b7 & 0xff );
			return chr;
		}

		/// <summary>
		/// Transposition char[2] data to ushort
		///Even address data: Low
		///Odd address data: High
		/// </summary>
		/// <param name="chr">[in]Origin data</param>
		/// <returns>Conversion result</returns>
		public static ushort AryCharToShortWithSwap( char[] chr)
		{
			ushort	usVal;
			// This is little-endian: {0x34,0x12} gives 0x1234.
			usVal = (ushort)(chr[1] << 8);
			usVal += (ushort)(chr[0]);

			return usVal;
		}

		///<summary>
		///Convert from char array type into long type
		///</summary>
		///<param name="chr">Origin data</param>
		///<returns>conversion result</returns>
		public static ulong AryCharToLongWithSwap( char[] chr)
		{
			ulong result;
			// This is little-endian: {0x78,0x56,0x34,0x12} gives 0x12345678.
			result = (ulong)chr[0x03] << 24;
			result += (ulong)chr[0x02] << 16;
			result += (ulong)chr[0x01] << 8;
			result += (ulong)(chr[0x00] );
			return result;
		}

		///<summary>
		///Convert from char array type into short type 
		///</summary>
		///<param name="chr">Origin data</param>
		///<param name="ArySize">Data number</param>
		///<returns>conversion result</returns>
		public static ushort[] AryCharToAryShortWithSwap( char[] chr, int ArySize){
			ushort[] result = new ushort[ArySize];
			for(int i=0; i<ArySize; i++){
				result[i] = (ushort)(chr[i*2 +1] << 8 );
				result[i] += (ushort)(chr[i*2] );
			}
			return result;
		}

		///<summary>
		///Convert from char array type into unsigned long type
		///</summary>
		///<param name="chr">Origin data</param>
		///<param name="ArySize">Data number</param>
		///<returns>conversion result</returns>
		public static ulong[] AryCharToAryLongWithSwap( char[] chr, int ArySize){
			ulong[] result = new ulong[ArySize];
			for(int i=0; i<ArySize; i++){
				result[i] = (ulong)chr[i*4 +3] << 24;
				result[i] += (ulong)chr[i*4 +2] << 16;
				result[i] += (ulong)chr[i*4 +1] << 8;
				result[i] += (ulong)(chr[i*4] );
			}
			return result;
		}
		
		///<summary>
		///Convert from the short-circuit type into char array type
		///</summary>
		///<param name="sht">Origin data</param>
		///<returns>conversion result</returns>
		public static char[] ShortToAryCharWithSwap(ushort sht)
		{
			char[] result = new char[2];
			result[1] = (char)(sht >> 8 );
			result[0] = (char)(sht );
			return result;
		}

	}
}
namespace MELTAVO
{
	/// <summary>
	/// Firmware download progress window
	/// </summary>
	public class FirmUp : Form
	{
		#region Variable def

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.Label lblDownload;
		private System.Windows.Forms.ProgressBar pgrFirm;

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Method required for designer support --
		/// The content of the method cannot be modified using an editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblProgress = new System.Windows.Forms.Label();
			this.lblDownload = new System.Windows.Forms.Label();
			this.pgrFirm = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblProgress
			// 
			this.lblProgress.AutoSize = true;
			this.lblProgress.Location = new System.Drawing.Point(124, 14);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(0, 12);
			this.lblProgress.TabIndex = 6;
			// 
			// lblDownload
			// 
			this.lblDownload.AutoSize = true;
			this.lblDownload.Location = new System.Drawing.Point(27, 14);
			this.lblDownload.Name = "lblDownload";
			this.lblDownload.Size = new System.Drawing.Size(75, 12);
			this.lblDownload.TabIndex = 5;
			this.lblDownload.Text = "Downloading...";
			// 
			// pgrFirm
			// 
			this.pgrFirm.Location = new System.Drawing.Point(30, 41);
			this.pgrFirm.Name = "pgrFirm";
			this.pgrFirm.Size = new System.Drawing.Size(257, 16);
			this.pgrFirm.TabIndex = 4;
			// 
			// FirmUp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(318, 71);
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.lblDownload);
			this.Controls.Add(this.pgrFirm);
			this.Name = "FirmUp";
			this.Text = "FirmUp";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		// Constractor
		public FirmUp()
		{
			InitializeComponent();
		}
		public bool SetParsent( long lParsent )
		{
			// The ProgressBar keeps its default range of 0 to 100, and setting Value outside that
			// range would throw. Out-of-range input therefore returns false and leaves the display
			// unchanged.
			if( 0 <= lParsent && lParsent <= 100 ){	
				pgrFirm.Value = (int)lParsent;
				lblProgress.Text = lParsent.ToString();
				// Refresh repaints at once, so the new value shows even while the caller keeps the
				// UI thread busy.
				Refresh();
			}
			else{
				return false;
			}
			return true;
		}

	}
}

namespace MELTAVO
{
	#region API declaration

	internal sealed class FileIO
	{
		internal const int FILE_ATTRIBUTE_NORMAL = 0x80;
		internal const int FILE_FLAG_OVERLAPPED = 0x40000000;
		internal const int FILE_SHARE_READ = 0x00000001;
		internal const int FILE_SHARE_WRITE = 0x00000002;
		internal const uint GENERIC_READ = 0x80000000;
		internal const uint GENERIC_WRITE = 0x40000000;
		internal const int INVALID_HANDLE_VALUE = -1;
		internal const int OPEN_EXISTING = 3;
		/// <summary>
		/// On failure, the returned handle has IsInvalid set. SetLastError allows
		/// Marshal.GetLastWin32Error to give the reason.
		/// </summary>
		[DllImport("kernel32.dll",	CharSet=CharSet.Auto,	SetLastError=true	)]
		internal static extern SafeFileHandle CreateFile
			(
			string lpFileName,									// File name
			uint dwDesiredAccess,								// Access mode
			int dwShareMode,									// Shared mode
			IntPtr lpSecurityAttributes,						// SD
			int dwCreationDisposition,							// how to create
			int dwFlagsAndAttributes,							// the file attribute
			int hTemplateFile 									// handle of file with attributes for copy
			);
		[DllImport("kernel32",CharSet=CharSet.Auto,SetLastError=true)]
			internal static extern bool CloseHandle
			(
			SafeFileHandle hObject						// handle of object
			);
	
	}
	#endregion

}
