/*
 * Small Windows helpers: one checks whether the process runs with administrator rights, and two
 * convert images to and from byte arrays, with PNG as the stored format.
 */
using System.Linq;
using System.Security.Principal;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System;

namespace Garnelia.Common {
    public static class CommonTool {

        /// <summary>
        /// Tests the current process token against the built-in Administrators role; under UAC a
        /// non-elevated process gets false even for an admin account.
        /// </summary>
        public static bool IsRunAsAdmin() {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static Image ByteArrayToImage(byte[] byteArray) {

            // Any failure, such as null or undecodable bytes, returns null instead of throwing.
            try {
                MemoryStream ms = new MemoryStream(byteArray);
                return Image.FromStream(ms);
            } catch (Exception) {
                return null;
            }
            
        }

        /// <summary>
        /// The output is always PNG bytes, whatever format the image came from.
        /// </summary>
        public static byte[] ImageKeByteArray(Image image) {

            byte[] arrByte = new byte[] { };

            using (MemoryStream ms = new MemoryStream()) {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Close();

                arrByte = ms.ToArray();
            }
            return arrByte;
        }

    } // class CommonTool

} // namespace Garnelia.Common
