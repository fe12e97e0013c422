// Stand-in for the NuGet package Xamarin.Plugin.FilePicker (namespaces Plugin.FilePicker, not
// served here).
// There is no file chooser: picking asks the user for the path of a file through the Forms main
// page's prompt, naming the allowed types (empty answer or cancel = cancelled). The FileData reads
// the real file.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.FilePicker.Abstractions;
using Xamarin.Forms;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public FileData(string filePath)
        {
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
        }

        public string FilePath { get; }
        public string FileName { get; }

        public byte[] DataArray => File.ReadAllBytes(FilePath);

        public Stream GetStream()
        {
            return new MemoryStream(DataArray);
        }
    }

    public class FilePickerImplementation
    {
        public async Task<FileData> PickFile(string[] allowedTypes = null)
        {
            var message = "Path of the file" + (allowedTypes != null && allowedTypes.Length > 0 ? " (" + string.Join(", ", allowedTypes) + ")" : "");
            var path = await Application.Current.MainPage.DisplayPromptAsync("File", message, "OK", "Cancel");
            if (string.IsNullOrWhiteSpace(path))
                return null;
            path = path.Trim();
            // A path with no file is treated as a cancel, as a chooser cannot return one.
            if (!File.Exists(path))
            {
                Console.WriteLine("[File] no such file: " + path);
                return null;
            }
            return new FileData(path);
        }
    }
}

namespace Plugin.FilePicker
{
    public static class CrossFilePicker
    {
        public static FilePickerImplementation Current { get; } = new FilePickerImplementation();
    }
}
