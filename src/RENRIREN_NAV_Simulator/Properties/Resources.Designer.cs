namespace RENRIREN_NAV_Simulator.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode, CompilerGenerated]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static Bitmap Connect
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Connect", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static Bitmap English
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("English", resourceCulture);
            }
        }

        internal static Bitmap French
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("French", resourceCulture);
            }
        }

        internal static Bitmap German
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("German", resourceCulture);
            }
        }

        internal static Icon ICON2
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ICON2", resourceCulture);
            }
        }

        internal static Icon ICON3
        {
            get
            {
                return (Icon) ResourceManager.GetObject("ICON3", resourceCulture);
            }
        }

        internal static Bitmap info
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("info", resourceCulture);
            }
        }

        internal static Bitmap welnevik
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("welnevik", resourceCulture);
            }
        }

        internal static Bitmap Lager
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Lager", resourceCulture);
            }
        }

        internal static Bitmap optionen
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("optionen", resourceCulture);
            }
        }

        internal static Bitmap Palette
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Palette", resourceCulture);
            }
        }

        internal static Bitmap Spain
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Spain", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("RENRIREN_NAV_Simulator.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        internal static Bitmap RENRIREN_Truck
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("RENRIREN_Truck", resourceCulture);
            }
        }
    }
}
