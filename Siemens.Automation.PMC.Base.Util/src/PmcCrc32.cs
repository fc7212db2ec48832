using System;
using System.IO;
using log4net;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.Util
{
    public class PmcCrc32
    {
        /// <summary>
        /// These limits count flash sectors, not bytes. Both bounds are exclusive, so a bootloader
        /// needs 13 to 998 sectors.
        /// </summary>
        static private Int64 BOOTLOADERFILE_MINSIZE = 12;
        static private Int64 BOOTLOADERFILE_MAXSIZE = 999;  // 12 - 999 kbytes
        static private Int64 FIRMWAREFILE_MINSIZE = 200;
        /// <summary>
        /// Normal firmware needs 201 to 299 sectors. PAC4200 firmware needs 201 to 998.
        /// </summary>
        static private Int64 FIRMWAREFILE_MAXSIZE = 300;
        static private Int64 FIRMWAREFILE_PAC4200_MAXSIZE = 999;
        // 200 - 300 kbytes for normal firmware, 200 - 999 kbytes for PAC4200 firmware

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Check if the File is valid (CRC and sizelimit)
        /// </summary>
        /// <param name="fileNameWidthPath">full path with filename</param>
        /// <returns>false if fail</returns>
        public static bool IsFirmwareFileValid(string fileNameWidthPath)
        {
            // check crc
            if (!CheckCrc32(fileNameWidthPath, 0x0))
                return false;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileNameWidthPath);
            // The cast truncates files of 4 GiB or more. The CRC read would already fail for such
            // sizes.
            UInt32 length = (UInt32)fileInfo.Length;

            // at least a block of header plus one of data
            if (length < (Int16)SystemPrameterConstants.FLASH_SECTOR_ERASE_SIZE)
                return false;

            // Integer division drops a partial last sector. For example, with 4096-byte sectors a
            // file of 1,000,000 bytes gives 244.
            Int64 newLength = length / (Int16)SystemPrameterConstants.FLASH_SECTOR_ERASE_SIZE;
            // check size
            if ((newLength <= FIRMWAREFILE_MINSIZE) || (newLength >= FIRMWAREFILE_MAXSIZE))
                return false;

            return true;
        }

        /// <summary>
        /// Check if the PAC4200 File is valid (CRC and sizelimit)
        /// </summary>
        /// <param name="fileNameWidthPath">full path with filename</param>
        /// <returns>false if fail</returns>
        public static bool IsPAC4200FirmwareFileValid(string fileNameWidthPath)
        {
            // check crc
            if (!CheckCrc32PAC4200(fileNameWidthPath, 0x0))
                return false;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileNameWidthPath);
            UInt32 length = (UInt32)fileInfo.Length;

            // at least a block of header plus one of data
            if (length < (UInt16)SystemPrameterConstants.FLASH_SECTOR_ERASE_SIZE)
                return false;

            Int64 newLength = length / (UInt16)SystemPrameterConstants.FLASH_SECTOR_ERASE_SIZE;
            // check size
            if ((newLength <= FIRMWAREFILE_MINSIZE) || (newLength >= FIRMWAREFILE_PAC4200_MAXSIZE))
                return false;

            return true;
        }

        /// <summary>
        /// Check if the File is valid (CRC and sizelimit)
        /// </summary>
        /// <param name="fileNameWidthPath">full path with filename</param>
        /// <returns>false if fail</returns>
        public static bool IsBootloaderFileValid(string fileNameWidthPath)
        {
            // check crc
            if (!CheckCrc32(fileNameWidthPath, 0x0))
                return false;

            System.IO.FileInfo fileInfo = new System.IO.FileInfo(fileNameWidthPath);
            UInt32 length = (UInt32)fileInfo.Length;

            // at least a block of header plus one of data
            if (length < (Int16)SystemPrameterConstants.FLASH_SECTOR_ERASE_SIZE)
                return false;

            Int64 newLength = length / (Int16)SystemPrameterConstants.FLASH_SECTOR_ERASE_SIZE;
            // check size
            if ((newLength <= BOOTLOADERFILE_MINSIZE) || (newLength >= BOOTLOADERFILE_MAXSIZE))
                return false;
            return true;
        }

        /// <summary>
        /// Verifies if a file has the same crc32 as expected. Parameter FilenameWithPath,
        /// Returns bool
        /// </summary>
        /// <param name="fileNameWidthPath">path to file, filename. parameter FilenameWithPath</param>
        /// <param name="expectedCrc32">expected crc32 value. parameter expectedCrc32</param>
        /// <returns>return true if same crc32 value else return false</returns>
        public static bool CheckCrc32(string fileNameWidthPath, UInt32 expectedCrc32)
        {
            // calc CRC32 of file
            File_CRC32 crc32 = new File_CRC32();

            byte[] dataArray;

            // read file
            FileStream fileInFileStream;
            try
            {
                // FileShare.None makes the check fail and return false when another process holds
                // the file open.
                fileInFileStream = System.IO.File.Open(fileNameWidthPath, FileMode.Open, FileAccess.Read, FileShare.None);
                dataArray = new byte[fileInFileStream.Length];
                // A single Read call is trusted to fill the whole buffer. Its return value is not
                // checked.
                fileInFileStream.Read(dataArray, 0, dataArray.Length);
                fileInFileStream.Close();
            }
            catch (Exception ex)
            {
                logger.Error("CheckCrc32() failed: File exception(" + ex.Message + ")");
                return false;
            }

            // CRC of dataArray is NOT multiple of bytes
            if (dataArray.Length % 4 != 0)
            {
                string msg = "CheckCrc32() failed: File date length is NOT multiple of 4!";
                logger.Error(msg);
                return false;
            }

            // dataArray is empty
            if (dataArray.Length == 0)
            {
                string msg = "CheckCrc32() failed: File is empty!";
                logger.Error(msg);
                return false;
            }

            // generate and verify CRC
            UInt32 actualCrc32 = crc32.GetCRC32(dataArray);
            // Any read or format failure above also returns false. The log is the only place to
            // tell the causes apart.
            if (actualCrc32 != expectedCrc32)
            {
                string msg = "CheckCrc32() failed: Wrong CRC32, expected CRC32:" + expectedCrc32.ToString() + " actual CRC32:" + actualCrc32.ToString();
                logger.Error(msg);
                return false;
            }
 
            return true;
        }

        /// <summary>
        /// Verifies if a PAC4200 file has the same crc32 as expected. Parameter FilenameWithPath,
        /// Returns bool
        /// </summary>
        /// <param name="fileNameWidthPath">path to file, filename. parameter FilenameWithPath</param>
        /// <param name="expectedCrc32">expected crc32 value. parameter expectedCrc32</param>
        /// <returns>return true if same crc32 value else return false</returns>
        public static bool CheckCrc32PAC4200(string fileNameWidthPath, UInt32 expectedCrc32)
        {
            // calc CRC32 of file
            File_CRC32 crc32 = new File_CRC32();

            byte[] dataArray;

            // read file
            FileStream fileInFileStream;
            try
            {
                fileInFileStream = System.IO.File.Open(fileNameWidthPath, FileMode.Open, FileAccess.Read, FileShare.None);
                dataArray = new byte[fileInFileStream.Length];
                fileInFileStream.Read(dataArray, 0, dataArray.Length);
                fileInFileStream.Close();
            }
            catch (Exception ex)
            {
                logger.Error("CheckCrc32() failed: File exception(" + ex.Message + ")");
                return false;
            }

            // CRC of dataArray is NOT multiple of bytes
            if (dataArray.Length % 4 != 0)
            {
                string msg = "CheckCrc32() failed: File date length is NOT multiple of 4!";
                logger.Error(msg);
                return false;
            }

            // dataArray is empty
            if (dataArray.Length == 0)
            {
                string msg = "CheckCrc32() failed: File is empty!";
                logger.Error(msg);
                return false;
            }

            // generate and verify CRC
            UInt32 actualCrc32 = crc32.GetCRC32PAC4200(dataArray);
            if (actualCrc32 != expectedCrc32)
            {
                string msg = "CheckCrc32() failed: Wrong CRC32, expected CRC32:" + expectedCrc32.ToString() + " actual CRC32:" + actualCrc32.ToString();
                logger.Error(msg);
                return false;
            }
            return true;
        }

    }
}
