/*
 * Declares platform-dependent services behind one interface that shared code calls: device and
 * network details, file saving, reading, deleting and existence checks across cache, document,
 * temp and annex storage, HTML template reading and writing, text drawn to bytes, keyboard hiding
 * and app closing.
 */
using System.Collections.Generic;

namespace DorveRio.Common
{
    public interface INativeFunctions
    {
        string GetDeviceName();

        void TELRIRIXOpenDataPathUri(string fileName, string localFileName);

        string GetCurrentWifiSSID();

        string GetCurrentIPAddress();

        bool IsOwnNetworkName(string ownNetName);

        void SaveToCache(string fileName, byte[] byteData, bool isFullPath);

        void SaveToPdf(string fileName, byte[] byteData);

        void SaveToXFile(string fileName, string stringData);

        void SavecFileTodDocPath(string srcFile, string destFile, bool withDeleteTmp);

        /// <summary>
        /// Callers that omit withErrorMsg pass true.
        /// </summary>
        void DeleteFileFromDoc(string fileName, bool withErrorMsg = true);

        void DeleteFileFromTmp();

        byte[] GetFileDataToByte(string fileName);

        bool SaveFileDataToAnnex(string fileName, byte[] array);

        bool FileExists(string fileName);

        string[] GetAnnexFilePickerAllowedTypes();

        byte[] DrawTextGraphis(string text);

        void CloseDorveRio();

        bool GetNetWorkInfoPermission();

        /// <summary>
        /// fileName is optional and defaults to null, here and in SetHtmlTemplate.
        /// </summary>
        string[] GetHtmlTemplate(string fileName = null);

        void SetHtmlTemplate(List<string> html, string fileName = null);

        void HideKeyboard();
    }
}
