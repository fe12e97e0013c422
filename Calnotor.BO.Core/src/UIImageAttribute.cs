/*
 * Assigns one ImagesType image to any target; unlike its base, it can be applied only once and is
 * inherited.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Calnotor.Common.Images;

namespace Calnotor.BO.Core
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class UIImageAttribute : UIAttribute
    {
        public ImagesType Image;

        public UIImageAttribute(ImagesType image)
        {
            Image = image;
        }
    }
}
