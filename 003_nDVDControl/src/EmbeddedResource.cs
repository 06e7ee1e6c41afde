/*
 * Loads a named resource embedded in the assembly containing EmbeddedResource and turns it, based
 * on its file extension, into a string, an XmlDocument, an Icon, a Bitmap or the raw stream.
 * GetEmbeddedResource converts the name to dotted manifest form and adds the class namespace if it
 * is missing. It then opens the manifest stream and switches on the lowercased text after the last
 * dot. Callers get back an object and must cast it to the expected type. Null comes back when no
 * resource has that name.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Xml;
namespace nDVDControl
{
    public class EmbeddedResource
    {
        public static Assembly Assembly { get { return ClassType.Assembly; } }
        public static Type ClassType { get { return typeof(EmbeddedResource); } }
        public static object GetEmbeddedResource(string ResourceName)
        {
            object functionReturnValue = default(object);
            Stream objStream ;
            string strExt ;
            StreamReader objTxtReader;
            StreamReader objXmlReader ;
            XmlDocument objDoc ;
            try
            {
                // Manifest resource names use dots, so both kinds of path separator become dots,
                // e.g. "images/logo.png" becomes "images.logo.png".
                ResourceName = ResourceName.Replace("/", ".").Replace("\\", ".");
                // The prefix is added only when the name does not already start with the
                // namespace, so "images.logo.png" becomes "nDVDControl.images.logo.png".
                if (ResourceName.IndexOf(ClassType.Namespace) != 0)
                {
                    ResourceName = ClassType.Namespace + "." + ResourceName;
                }
                objStream = Assembly.GetManifestResourceStream(ResourceName);
                if (objStream != null)
                {
                    // A name with no dot yields the whole name here, which matches no case and
                    // falls to the default branch.
                    strExt = ResourceName.Substring(ResourceName.LastIndexOf(".") + 1);
                    switch (strExt.ToLower())
                    {
                        case "txt":
                        case "htm":
                        case "html":
                            //Text File
                            using (objTxtReader = new StreamReader(objStream))
                                functionReturnValue = objTxtReader.ReadToEnd();
                            break;
                        case "xml":
                        case "config":
                            //XML File
                            objDoc = new XmlDocument();
                            using (objXmlReader = new StreamReader(objStream))
                                objDoc.LoadXml(objXmlReader.ReadToEnd());
                            functionReturnValue = objDoc;
                            break;
                        case "ico":
                            //Icon
                            functionReturnValue = new Icon(objStream);
                            break;
                        case "bmp":
                        case "gif":
                        case "jpg":
                        case "jpeg":
                        case "exif":
                        case "wmf":
                        case "emf":
                        case "png":
                        case "tif":
                        case "tiff":
                            //Image
                            functionReturnValue = new Bitmap(objStream);
                            break;
                        default:
                            //Stream
                            functionReturnValue = objStream;
                            break;
                    }
                }
                else
                {
                    functionReturnValue = null;
                }
            }
            catch (Exception ex)
            {
            }
            // If any step throws, the exception is discarded and this returns null, since no case
            // completed its assignment.
            return functionReturnValue;
        }

    }
}
