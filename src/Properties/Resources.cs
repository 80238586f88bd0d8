using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace GestgareVS.Properties
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("GestgareVS.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Icon DeScreen
        {
            get { return (Icon)ResourceManager.GetObject("DeScreen", resourceCulture); }
        }

        internal static Bitmap Editor_backcolor
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_backcolor", resourceCulture); }
        }

        internal static Bitmap Editor_bold
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_bold", resourceCulture); }
        }

        internal static Bitmap Editor_cj
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_cj", resourceCulture); }
        }

        internal static Bitmap Editor_color
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_color", resourceCulture); }
        }

        internal static Bitmap Editor_fj
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_fj", resourceCulture); }
        }

        internal static Bitmap Editor_image
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_image", resourceCulture); }
        }

        internal static Bitmap Editor_indent
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_indent", resourceCulture); }
        }

        internal static Bitmap Editor_italic
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_italic", resourceCulture); }
        }

        internal static Bitmap Editor_link
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_link", resourceCulture); }
        }

        internal static Bitmap Editor_lj
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_lj", resourceCulture); }
        }

        internal static Bitmap Editor_ol
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_ol", resourceCulture); }
        }

        internal static Bitmap Editor_outdent
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_outdent", resourceCulture); }
        }

        internal static Bitmap Editor_rj
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_rj", resourceCulture); }
        }

        internal static Bitmap Editor_underscore
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_underscore", resourceCulture); }
        }

        internal static Bitmap Editor_uol
        {
            get { return (Bitmap)ResourceManager.GetObject("Editor_uol", resourceCulture); }
        }

        internal static Bitmap LogoHS
        {
            get { return (Bitmap)ResourceManager.GetObject("LogoHS", resourceCulture); }
        }
    }

}
