/*
 * Both public WriteLine overloads return false without writing anything, so calls through them
 * have no effect. The private helpers manage an isolated-storage log named TA_Logger.txt.
 * SetFileStorage must run first because the other helpers use isoFile. CreateNewFile creates the
 * file when it is absent, CreateStreamWriter opens it for appending, and Write shows each message
 * in a message box before writing it.
 */
using System.IO.IsolatedStorage;
using System.IO;
using System.Windows;
using System.Threading;

namespace Automation.SilverlightPlugin
{
    public static class Logger
    {
        private static IsolatedStorageFile isoFile = null;
        private static IsolatedStorageFileStream isoFileStream = null;
        private static StreamWriter streamWriter = null;
        private static string StoragePath = "TA_Logger.txt";

        private static void SetFileStorage()
        {
            isoFile = IsolatedStorageFile.GetUserStoreForApplication();
        }

        /// <summary>
        /// The new stream is closed at once; its only job is to make sure the file exists before
        /// later append-mode opens.
        /// </summary>
        private static void CreateNewFile()
        {
            if (!isoFile.FileExists(StoragePath))
            {
                isoFileStream = new IsolatedStorageFileStream(StoragePath, FileMode.Create, isoFile);
                isoFileStream.Close();
                isoFileStream.Dispose();
            }
        }

        private static void CreateStreamWriter()
        {
            streamWriter = new StreamWriter(isoFile.OpenFile(StoragePath, FileMode.Append, FileAccess.Write));
        }

        private static bool Write(string Data)
        {
            MessageBox.Show(Data);
            streamWriter.Write(Data);
            Thread.Sleep(10);
            return true;
        }

        private static void CloseIsoStorage()
        {
            isoFile.Dispose();
        }

        private static void CloseStreamWriter()
        {
            if (streamWriter != null)
            {
                streamWriter.Close();
                streamWriter.Dispose();
            }
        }

        private static void CloseFileStream()
        {
            if (isoFileStream != null)
            {
                isoFileStream.Close();
                isoFileStream.Dispose();
            }
        }

        public static bool WriteLine(string Data)
        {
            return false;
        }

        public static bool WriteLine(string className, string functionName, string message)
        {
            return false;
        }
    }
}
