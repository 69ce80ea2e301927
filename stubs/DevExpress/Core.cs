// Заглушка вместо DevExpress.Utils.Localization и DevExpress.Xpf.Core (коммерческая библиотека, здесь недоступна); это не DevExpress.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.Utils.Localization
{
    // английский текст идентификатора: его атрибут Description, иначе имя
    public class XtraLocalizer<T>
    {
        static readonly XtraLocalizer<T> active = new XtraLocalizer<T>();

        public static XtraLocalizer<T> Active
        {
            get { return active; }
        }

        public string GetLocalizedString(T id)
        {
            FieldInfo field = typeof(T).GetField(id.ToString());
            DescriptionAttribute description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description != null ? description.Description : id.ToString();
        }
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static class ImageHelper
    {
        // картинка из ресурсов самой заглушки по имени
        public static ImageSource CreateImageFromCoreEmbeddedResource(string name)
        {
            Stream stream = typeof(ImageHelper).Assembly.GetManifestResourceStream(name);
            if (stream == null) return null;
            return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
