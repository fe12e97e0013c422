using System;

namespace Calnotor.Common.Images
{
    /// <summary>
    /// Names the image file, without folder or extension, that an ImagesType member stands for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ImageFileAttribute : Attribute
    {
        public ImageFileAttribute(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
    }
}
