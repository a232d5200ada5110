/*
 * Exposes the product name plus branding images and an application icon as static properties, each
 * loaded on demand from the embedded "Ixmebex.ProductisationImages" resource set of the executing
 * assembly. Nothing is cached, so every property read builds a new ResourceManager and fetches the
 * object again.
 */
using System.Drawing;
using System.Reflection;
using System.Resources;

namespace Ixmebex
{
    public class ProductSettings
    {
        /// <summary>
        /// Internal and not readonly, so other code in this assembly can change the value Name
        /// returns.
        /// </summary>
        internal static string s_Name = "Marksman";


        /// <summary>
        /// A private constructor blocks instances, since every member is static.
        /// </summary>
        private ProductSettings()
        {
        }

        public static string Name
        {
            get { return (s_Name); }
        }

        public static Image IxmebexLogo
        {
            get
            {
                ResourceManager resourceManager = new ResourceManager(
                    @"Ixmebex.ProductisationImages",
                    Assembly.GetExecutingAssembly());

                // GetObject gives null for a missing key, so the cast passes null through, while a
                // resource of another type throws InvalidCastException.
                return (Image)resourceManager.GetObject("IxmebexLogo285x79");
            }
        }

        public static Image IxmebexWideBand
        {
            get
            {
                ResourceManager resourceManager = new ResourceManager(
                    @"Ixmebex.ProductisationImages",
                    Assembly.GetExecutingAssembly());

                return (Image)resourceManager.GetObject("IxmebexWideBand");
            }
        }

        public static Image SplashImage
        {
            get
            {
                ResourceManager resourceManager = new ResourceManager(
                    @"Ixmebex.ProductisationImages",
                    Assembly.GetExecutingAssembly());

                return (Image)resourceManager.GetObject("SplashScreen500x360");
            }
        }
        public static Icon ApplicationIcon
        {
            get
            {
                ResourceManager resourceManager = new ResourceManager(
                    @"Ixmebex.ProductisationImages",
                    Assembly.GetExecutingAssembly());

                // Cast to Icon, so this entry must be stored as an icon rather than a bitmap.
                return (Icon)resourceManager.GetObject("MarksmanIcon_Part");
            }
        }
    }
}
