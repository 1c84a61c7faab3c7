/*
 * Converts threat model documents between objects and XML streams, and turns them into HTML or MHT
 * reports. Every serializer here gets an attribute override that maps the Configuration member to
 * TMGuiThreatModelConfig. The loaders fill in missing parts of what they read, and a document that
 * won't deserialize is retried as a bare ThreatModel. Report generation first renders each DFD and
 * threat tree to an image and records paths, sizes and optional scaled sizes on the model objects.
 * Only then is the document serialized and run through an XSLT, so the stylesheet sees those
 * values. New documents come either from a template file or from scratch.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using System.Windows.Forms;

using System.Security;
using System.Security.Cryptography;

using System.Drawing;
using System.Drawing.Imaging;

using ThreatModeling;
using ThreatModeling.DataFlowDiagram;

using TMGui.Controls;
using TMGui.Forms;
using TMGui.StatusForms;
using TMGui.EditGuis;


namespace TMGui
{
    /// <summary>
    /// Has no fields; every member is static and works only on its arguments, the file system,
    /// Application.StartupPath and message boxes.
    /// </summary>
    public class TMDocumentHelper
    {
        // Loading from streams
        public static ThreatModelDocument LoadDocumentFromStreamAsXml(Stream stream)
        {
            // Returns null for a null stream, for input neither serializer can read, and for a
            // document whose ThreatModel is null. Otherwise the result always has a fixed-up model
            // and non-null ProductsAndUsers, DocumentVersion and Configuration.
            if (stream != null)
            {
                // The start position is kept so the fallback can rewind and read the same bytes
                // again. On a stream that can't seek, Seek throws inside the fallback and the
                // method returns null.
                long pos = stream.Position;

                // Disposing the reader also closes the caller's stream, so the stream can't be
                // reused after this call.
                using (StreamReader reader = new StreamReader(stream))
                {
                    // With this override, a Configuration element under either ThreatModel or
                    // ThreatModelDocument is read as TMGuiThreatModelConfig.
                    XmlAttributes attrs = new XmlAttributes();
                    XmlElementAttribute xmlElementAttr = new XmlElementAttribute();
                    xmlElementAttr.ElementName = "Configuration";
                    xmlElementAttr.Type = typeof(TMGuiThreatModelConfig);
                    attrs.XmlElements.Add(xmlElementAttr);

                    XmlAttributeOverrides attrOverride = new XmlAttributeOverrides();
                    attrOverride.Add(typeof(ThreatModel), "Configuration", attrs);
                    attrOverride.Add(typeof(ThreatModelDocument), "Configuration", attrs);

                    ThreatModelDocument result = null;
                    ThreatModel threatModelResult = null;
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ThreatModelDocument), attrOverride);
                        result = serializer.Deserialize(reader) as ThreatModelDocument;
                    }
                    catch (Exception)
                    {
                        // The input didn't deserialize as a document, so it is tried as a bare
                        // ThreatModel. Any model read that way is wrapped in a new
                        // ThreatModelDocument, whose other members are filled in below.
                        if (result == null)
                        {
                            // Try deserializing as a threat model
                            try
                            {
                                // The first reader may already have consumed and buffered bytes,
                                // so the stream is rewound before a second reader starts.
                                stream.Seek(pos, SeekOrigin.Begin);
                                threatModelResult = TMDocumentHelper.LoadModelFromStreamAsXml(stream);
                                if (threatModelResult != null)
                                {
                                    result = new ThreatModelDocument();
                                    result.ThreatModel = threatModelResult;
                                }
                            }
                            catch (Exception)
                            {
                                if (result == null)
                                {
                                    // Both formats failed, so the caller gets null.
                                    return null;
                                }
                            }
                        }
                    }

                    if (result != null)
                    {
                        if (result.ThreatModel != null)
                        {
                            if (result.ProductsAndUsers == null)
                            {
                                result.ProductsAndUsers = new ThreatModeling.Info.ProductsAndUsers();
                            }

                            result.ThreatModel.Fixup();
                            if (result.DocumentVersion == null)
                            {
                                result.DocumentVersion = new ThreatModelDocumentVersion();
                            }
                            // Configuration falls back to the one stored on the model, which is
                            // where a bare ThreatModel carries it, and otherwise to a new default.
                            if (result.Configuration == null)
                            {
                                if (result.ThreatModel.Configuration != null)
                                {
                                    result.Configuration = result.ThreatModel.Configuration;
                                }
                                else
                                {
                                    result.Configuration = new TMGuiThreatModelConfig();
                                }
                            }
                            return result;
                        }
                    }
                }
                return null;
            }
            return null;
        }
        
        // Saving to streams
        public static bool SaveDocumentToStreamAsXml(ThreatModelDocument threatModelDocument, Stream stream)
        {
            // Same as the three-argument overload with compress set to false.
            return TMDocumentHelper.SaveDocumentToStreamAsXml(threatModelDocument, stream, false);
        }

        /// <summary>
        /// Writes the document as indented XML after an explicit xml declaration, and returns true
        /// unless serialization throws. Here the override covers only
        /// ThreatModelDocument.Configuration.
        /// </summary>
        public static bool SaveDocumentToStreamAsXml(ThreatModelDocument threatModelDocument, Stream stream, bool compress)
        {
            XmlAttributes attrs = new XmlAttributes();
            XmlElementAttribute xmlElementAttr = new XmlElementAttribute();
            xmlElementAttr.ElementName = "Configuration";
            xmlElementAttr.Type = typeof(TMGuiThreatModelConfig);
            attrs.XmlElements.Add(xmlElementAttr);

            XmlAttributeOverrides attrOverride = new XmlAttributeOverrides();
            attrOverride.Add(typeof(ThreatModelDocument), "Configuration", attrs);

            XmlSerializer serializer = new XmlSerializer(typeof(ThreatModelDocument), attrOverride);
            // The writers are flushed but not disposed, so the caller's stream stays open and
            // positioned after the XML. GetThreatModelDocumentAsMemoryStream relies on this to
            // rewind and read it.
            StreamWriter writer = new StreamWriter(stream);
            XmlTextWriter xtw = new XmlTextWriter(writer);
            xtw.Formatting = Formatting.Indented;
            // The declaration names utf-8, which matches the StreamWriter's default encoding
            // (UTF-8 without a byte order mark).
            xtw.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\" ");
            serializer.Serialize(xtw, threatModelDocument);
            // Flushing the XmlTextWriter also flushes the StreamWriter beneath it, pushing all
            // bytes into the stream.
            xtw.Flush();
            return true;
        }
        
        /// <summary>
        /// Writes the document with IsTemplate set to true, then puts back the earlier value so the
        /// in-memory document is left as it was.
        /// </summary>
        public static bool SaveTemplateToStreamAsXml(ThreatModelDocument threatModelDocument, Stream stream)
        {
            bool oldTemplateFlag = threatModelDocument.IsTemplate;
            threatModelDocument.IsTemplate = true;
            XmlAttributes attrs = new XmlAttributes();
            XmlElementAttribute xmlElementAttr = new XmlElementAttribute();
            xmlElementAttr.ElementName = "Configuration";
            xmlElementAttr.Type = typeof(TMGuiThreatModelConfig);
            attrs.XmlElements.Add(xmlElementAttr);


            XmlAttributeOverrides attrOverride = new XmlAttributeOverrides();
            attrOverride.Add(typeof(ThreatModel), "Configuration", attrs);
            attrOverride.Add(typeof(ThreatModelDocument), "Configuration", attrs);

            XmlSerializer serializer = new XmlSerializer(typeof(ThreatModelDocument), attrOverride);
            // Disposing the StreamWriter flushes it and closes the caller's stream, unlike the
            // other save methods.
            using (StreamWriter writer = new StreamWriter(stream))
            {
                XmlTextWriter xtw = new XmlTextWriter(writer);
                xtw.Formatting = Formatting.Indented;
                xtw.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\" ");
                serializer.Serialize(xtw, threatModelDocument);
            }
            threatModelDocument.IsTemplate = oldTemplateFlag;
            return true;
        }
        
        /// <summary>
        /// Reads a bare ThreatModel rather than a whole document. It returns null for a null stream
        /// or unreadable input, and otherwise the model after Fixup. The stream is closed through
        /// the reader. LoadDocumentFromStreamAsXml also calls this as its fallback.
        /// </summary>
        public static ThreatModel LoadModelFromStreamAsXml(Stream stream)
        {
            if (stream != null)
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    XmlAttributes attrs = new XmlAttributes();
                    XmlElementAttribute xmlElementAttr = new XmlElementAttribute();
                    xmlElementAttr.ElementName = "Configuration";
                    xmlElementAttr.Type = typeof(TMGuiThreatModelConfig);
                    attrs.XmlElements.Add(xmlElementAttr);

                    XmlAttributeOverrides attrOverride = new XmlAttributeOverrides();
                    attrOverride.Add(typeof(ThreatModel), "Configuration", attrs);

                    ThreatModel result = null;
                    try
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ThreatModel), attrOverride);
                        result = serializer.Deserialize(reader) as ThreatModel;
                    }
                    catch (Exception)
                    {
                        if (result == null)
                        {
                            return null;
                        }
                    }
                    if (result != null)
                    {
                        result.Fixup();
                        return result;
                    }
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Writes only threatModelDocument.ThreatModel, with a ThreatModel root element, which is
        /// the shape LoadModelFromStreamAsXml reads. The stream is left open for
        /// GetThreatModelAsMemoryStream to rewind.
        /// </summary>
        public static bool SaveModelToStreamAsXml(ThreatModelDocument threatModelDocument, Stream stream)
        {
            XmlAttributes attrs = new XmlAttributes();
            XmlElementAttribute xmlElementAttr = new XmlElementAttribute();
            xmlElementAttr.ElementName = "Configuration";
            xmlElementAttr.Type = typeof(TMGuiThreatModelConfig);
            attrs.XmlElements.Add(xmlElementAttr);

            XmlAttributeOverrides attrOverride = new XmlAttributeOverrides();
            attrOverride.Add(typeof(ThreatModel), "Configuration", attrs);

            XmlSerializer serializer = new XmlSerializer(typeof(ThreatModel), attrOverride);
            StreamWriter writer = new StreamWriter(stream);
            XmlTextWriter xtw = new XmlTextWriter(writer);
            xtw.Formatting = Formatting.Indented;
            xtw.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\" ");
            serializer.Serialize(xtw, threatModelDocument.ThreatModel);
            writer.Flush();
            return true;
        }

        /// <summary>
        /// Serializes into a new MemoryStream and rewinds it to 0 so the caller reads from the
        /// start. The caller owns and disposes the returned stream.
        /// </summary>
        public static MemoryStream GetThreatModelDocumentAsMemoryStream(ThreatModelDocument threatModelDocument)
        {
            MemoryStream stream = new MemoryStream();
            TMDocumentHelper.SaveDocumentToStreamAsXml(threatModelDocument, stream);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// Same as GetThreatModelDocumentAsMemoryStream, but holds only the ThreatModel XML.
        /// </summary>
        public static MemoryStream GetThreatModelAsMemoryStream(ThreatModelDocument threatModelDocument)
        {
            MemoryStream stream = new MemoryStream();
            TMDocumentHelper.SaveModelToStreamAsXml(threatModelDocument, stream);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public static string GetThreatModelDocumentAsXml(ThreatModelDocument threatModelDocument)
        {
            MemoryStream mstream = TMDocumentHelper.GetThreatModelDocumentAsMemoryStream(threatModelDocument);
            // The bytes came from a StreamWriter with no byte order mark, so UTF-8 decoding gives
            // the XML text with no leading marker.
            UTF8Encoding encoder = new UTF8Encoding();
            mstream.Flush();
            byte[] fileBytes = mstream.GetBuffer();
            // GetBuffer returns the whole backing array, which can be longer than the data, so
            // only the first Length bytes are decoded.
            return encoder.GetString(fileBytes, 0, (int)mstream.Length);
        }

        /// <summary>
        /// Renders one DFD as an image in Format and writes it to stream. It records the pixel size
        /// in ImageSize and sets ScaleToImageSize, which stays 0x0 unless a configured maximum is
        /// exceeded. Returns false when there is nothing to draw or the drawing type isn't handled.
        /// </summary>
        public static bool SaveDfdImageToStream(DFD dfd, TMDocumentData tmData, Stream stream, ImageFormat Format)
        {
            // This guard passes when only the alternate DFD exists; the built-in canvas then has
            // nothing to draw.
            if ((dfd.UseAlternateDfd && dfd.AlternateDfd != null) || dfd.Dfd != null)
            {
                bool success = false;
                switch (dfd.DrawingType)
                {
                    case DfdDrawingType.Native:
                        {
                            // The native renderer needs the Dfd XML; an alternate drawing alone
                            // isn't enough for this branch.
                            if (dfd.Dfd == null) return false;
                            // The panel gets a fixed 2048x2048 size before the SVG XML is loaded.
                            // The size recorded below comes from the bitmap the panel returns, not
                            // from this size.
                            ThreatModeling.CustomSVG.svg.DfdPanel thePanel = new ThreatModeling.CustomSVG.svg.DfdPanel();
                            thePanel.Size = new Size(2048, 2048);
                            thePanel.LoadXml(dfd.Dfd.OuterXml);

                            Bitmap result = thePanel.GetAsBitmap();
                            // If the panel returns no bitmap, nothing is written and ImageSize is
                            // left unchanged, but the branch still reports success.
                            if (result != null)
                            {
                                result.Save(stream, Format);
                                dfd.ImageSize = new Size(result.Width, result.Height);
                                // 0x0 means no scaling. It is replaced only when the image is
                                // wider or taller than the configured maximum.
                                dfd.ScaleToImageSize = new Size(0, 0);
                                if (tmData.Config.ObjectsConfig.EnableMaxDfdImageSize)
                                {
                                    // Determine if image can be resized
                                    Size maxSize = tmData.Config.ObjectsConfig.MaxDfdImageSize;
                                    int iDiffWidth = result.Width - maxSize.Width;
                                    int iDiffHeight = result.Height - maxSize.Height;
                                    // Only the larger overshoot in pixels picks the fitted side,
                                    // not the larger ratio. For a 3000x1000 image with a 1024x768
                                    // maximum, the overshoots are 1976 and 232, so the width is
                                    // fitted.
                                    if (iDiffWidth > 0 || iDiffHeight > 0)
                                    {
                                        // Resize the image according to which dimension is larger
                                        if (iDiffWidth > iDiffHeight)
                                        {
                                            // Fits the width and keeps the aspect ratio,
                                            // truncating the height. In the 3000x1000 example with
                                            // a 1024 maximum width, the height is 1024 / 3000 *
                                            // 1000 = 341.33, stored as 341.
                                            dfd.ScaleToImageSize = new Size(maxSize.Width, (int)(decimal)((double)maxSize.Width / (double)result.Width * result.Height));
                                        }
                                        else
                                        {
                                            // Fits the height instead. For an 800x1200 image with
                                            // a 1024x768 maximum, the overshoots are -224 and 432,
                                            // giving 768 / 1200 * 800 = 512, so the size becomes
                                            // 512x768. On a tie, as with 1100x868 for a 1024x768
                                            // maximum, this branch is taken too.
                                            dfd.ScaleToImageSize = new Size((int)(decimal)((double)maxSize.Height / (double)result.Height * result.Width), maxSize.Height);
                                        }
                                    }
                                }
                            }

                        }
                        success = true;
                        break;
                    // Both metafile types go through the same bitmap generator, which loads the
                    // whole DFD object rather than its Dfd XML.
                    case DfdDrawingType.MetaFile:
                    case DfdDrawingType.EnhancedMetaFile:
                        {
                            // Only handle saving the no-flow style image as the workaround datafile is used...
                            Bitmap result = null;

                            PelnotorDfdEditBitmapGen bitmapGenerator = new PelnotorDfdEditBitmapGen();
                            bitmapGenerator.LoadDfd(dfd);
                            result = bitmapGenerator.GetDrawingAsBitmap();

                            result.Save(stream, Format);
                            dfd.ImageSize = new Size(result.Width, result.Height);
                            dfd.ScaleToImageSize = new Size(0, 0);
                            // Same maximum-size rule and arithmetic as the native branch.
                            if (tmData.Config.ObjectsConfig.EnableMaxDfdImageSize)
                            {
                                // Determine if image can be resized
                                Size maxSize = tmData.Config.ObjectsConfig.MaxDfdImageSize;
                                int iDiffWidth = result.Width - maxSize.Width;
                                int iDiffHeight = result.Height - maxSize.Height;
                                if (iDiffWidth > 0 || iDiffHeight > 0)
                                {
                                    // Resize the image according to which dimension is larger
                                    if (iDiffWidth > iDiffHeight)
                                    {
                                        dfd.ScaleToImageSize = new Size(maxSize.Width, (int)(decimal)((double)maxSize.Width / (double)result.Width * result.Height));
                                    }
                                    else
                                    {
                                        dfd.ScaleToImageSize = new Size((int)(decimal)((double)maxSize.Height / (double)result.Height * result.Width), maxSize.Height);
                                    }
                                }
                            }
                        }
                        success = true;
                        break;
                    // Any other drawing type writes nothing and reports failure.
                    default:
                        success = false;
                        break;
                }
                return success;
            }

            // Reached when there is neither a native DFD nor a usable alternate one.
            return false;
        }

        /// <summary>
        /// Draws the threat's tree, writes the bitmap to stream, and records ImageSize and
        /// ScaleToImageSize on the tree. It uses the same overshoot rule as DFD images, with the
        /// MaxTtImageSize settings. Returns false only when the threat has no tree.
        /// </summary>
        public static bool SaveThreatTreeImageToStream(Threat t, TMDocumentData tmData, Stream stream, ImageFormat Format)
        {
            if (t.AssociatedThreatTree != null)
            {
                TMThreatTreeGraphicalVis thePanel = new TMThreatTreeGraphicalVis(t, tmData);
                // The tree is drawn onto the panel before the panel is captured as a bitmap.
                thePanel.DrawThreatTree();
                

                Bitmap result = thePanel.GetAsBitmap();
                
                result.Save(stream, Format);
                t.AssociatedThreatTree.ImageSize = new Size(result.Width, result.Height);
                t.AssociatedThreatTree.ScaleToImageSize = new Size(0, 0);
                if (tmData.Config.ObjectsConfig.EnableMaxTtImageSize)
                {
                    // Determine if image can be resized
                    Size maxSize = tmData.Config.ObjectsConfig.MaxTtImageSize;
                    int iDiffWidth = result.Width - maxSize.Width;
                    int iDiffHeight = result.Height - maxSize.Height;
                    // For a 1000x2000 tree with an 800x600 maximum, the overshoots are 200 and
                    // 1400. The height is fitted: 600 / 2000 * 1000 = 300, so the size is 300x600.
                    if (iDiffWidth > 0 || iDiffHeight > 0)
                    {
                        // Resize the image according to which dimension is larger
                        if (iDiffWidth > iDiffHeight)
                        {
                            t.AssociatedThreatTree.ScaleToImageSize = new Size(maxSize.Width, (int)(decimal)((double)maxSize.Width / (double)result.Width * result.Height));
                        }
                        else
                        {
                            t.AssociatedThreatTree.ScaleToImageSize = new Size((int)(decimal)((double)maxSize.Height / (double)result.Height * result.Width), maxSize.Height);
                        }
                    }
                }
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Encodes the whole stream as Base64 text with a CRLF after every 76 output characters,
        /// the MIME base64 line length used by the MHT parts. It reads from position 0 whatever the
        /// current position is, so a freshly written image stream can be passed straight in. An
        /// empty stream gives an empty string.
        /// </summary>
        public static string GetBase64String(Stream stream)
        {
            // This transform turns 3 input bytes into 4 output characters per block.
            ToBase64Transform transform = new ToBase64Transform();
            stream.Seek(0, SeekOrigin.Begin);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, (int)stream.Length);
            // The buffer is sized for the encoded text plus line breaks. For 100 bytes, (100 / 3 +
            // 1) * 4 = 136 characters, plus (136 / 76) * 2 = 2 for one CRLF, gives 138.
            int capacity = (buffer.Length / transform.InputBlockSize + 1) * transform.OutputBlockSize;
            // Add size for the ending \r\n characters every 76 bytes
            capacity += (capacity / 76) * 2;
            byte[] result = new byte[capacity];
            int posInSource = 0;
            int posInDest = 0;
            int lineBreaks = 0;
            while (posInSource < buffer.Length)
            {
                try
                {
                    // The >= test sends the last 1 to 3 bytes through TransformFinalBlock, which
                    // adds padding, even when they form a whole block. For 6 bytes, the first
                    // block goes through TransformBlock and bytes 3 to 5 through the final call,
                    // giving 8 characters.
                    if (posInSource + transform.InputBlockSize >= buffer.Length)
                    {
                        byte[] blockFinal = transform.TransformFinalBlock(buffer, posInSource, buffer.Length - posInSource);
                        foreach (byte b in blockFinal)
                        {
                            result[posInDest] = b;
                            posInDest++;
                        }
                        posInSource = buffer.Length;
                    }
                    else
                    {
                        posInDest += transform.TransformBlock(buffer, posInSource, transform.InputBlockSize, result, posInDest);
                        posInSource += transform.InputBlockSize;
                    }
                    // Insert \r\n every 76 characters
                    if ((posInDest - lineBreaks * 2) % 76 == 0)
                    {
                        result[posInDest++] = 13;
                        result[posInDest++] = 10;
                        lineBreaks++;
                    }
                }
                catch (Exception e)
                {
                    e.ToString();
                }
            }
            UTF8Encoding encoder = new UTF8Encoding();
            // Only the first posInDest bytes are decoded, so the unused tail of the larger array
            // is dropped. Base64 and CRLF are ASCII, so each byte becomes one character.
            return encoder.GetString(result, 0, posInDest);
        }


        /// <summary>
        /// Writes an HTML report into directory. Images go into an Images subfolder first, then
        /// htmlFile is produced by applying the XSLT to the serialized document. Any exception
        /// shows a message box and makes the method return false.
        /// </summary>
        public static bool SaveThreatModelAsHtml(TMDocumentData tmData, string directory, string htmlFile, string xsltFile)
        {
            try
            {

                string imageExtension = "";
                // A ReportImageFormat other than PNG, JPEG or GIF leaves the extension empty, so
                // file names end in a bare dot, such as DFD0. with nothing after it.
                if (tmData.Config.ObjectsConfig.ReportImageFormat.Guid == ImageFormat.Png.Guid)
                {
                    imageExtension = "png";
                }
                if (tmData.Config.ObjectsConfig.ReportImageFormat.Guid == ImageFormat.Jpeg.Guid)
                {
                    imageExtension = "jpg";
                }
                if (tmData.Config.ObjectsConfig.ReportImageFormat.Guid == ImageFormat.Gif.Guid)
                {
                    imageExtension = "gif";
                }
                // 1) First generate and save the DFD and ThreatTree images to the local subdirectory
                ThreatModelDocument Doc = tmData.ThreatModelDocument;
                // The index counts every DFD, drawn or not, so numbers follow list position and
                // can have gaps. With three DFDs where only the second has no drawing, the files
                // are DFD0 and DFD2.
                int imageIndex = 0;

                // Create subdirectory first
                Directory.CreateDirectory(directory + "\\Images");

                // Generate the DFD images
                foreach (DFD d in Doc.ThreatModel.DFDs)
                {
                    if ((d.UseAlternateDfd && d.AlternateDfd != null) || d.Dfd != null)
                    {
                        // Paths are relative to directory, the same folder the HTML file is
                        // written to.
                        string relPath = "Images\\DFD" + imageIndex + "." + imageExtension;

                        FileStream fs = new FileStream(directory + "\\" + relPath, FileMode.Create);
                        try
                        {

                            TMDocumentHelper.SaveDfdImageToStream(d, tmData, fs, tmData.Config.ObjectsConfig.ReportImageFormat);
                        }
                        finally
                        {
                            if (fs != null) fs.Dispose();
                        }
                        // The path is stored whatever SaveDfdImageToStream returned. It is set
                        // before the document is serialized in step 2, so it is in place for the
                        // transform.
                        d.ImageFileName = relPath;
                    }
                    ++imageIndex;
                }


                // Generate the ThreatTree images
                imageIndex = 0;
                // Tree files are numbered by the threat's position in the list, restarting from 0,
                // with gaps for threats that have no tree.
                foreach (Threat t in Doc.ThreatModel.Threats)
                {
                    if (t.AssociatedThreatTree != null)
                    {
                        string relPath = "Images\\TT" + imageIndex + "." + imageExtension;
                        FileStream fs = new FileStream(directory + "\\" + relPath, FileMode.Create);
                        try
                        {
                            TMDocumentHelper.SaveThreatTreeImageToStream(t, tmData, fs, tmData.Config.ObjectsConfig.ReportImageFormat);
                        }
                        finally
                        {
                            if (fs != null) fs.Dispose();
                        }
                        t.AssociatedThreatTree.ImageFileName = relPath;
                    }
                    ++imageIndex;
                }

                // 2) Then use the xslt to generate the HTML file to the local subdirectory
                XslTransform Xslt = new XslTransform();

                //We need to add path of executing assembly as XSLT does not
                //behave nicely with not fully qualified paths
                // If the path is fully qualified or relative already, we don't need to add the path of executing application.
                if (xsltFile.IndexOf("\\") < 0 && !Path.IsPathRooted(xsltFile))
                {
                    xsltFile = Application.StartupPath + "\\" + xsltFile;
                }
                Xslt.Load(xsltFile);

                // The document is serialized only after both image loops, so the image paths and
                // scaled sizes set above are in the XML the stylesheet reads.
                XPathDocument XPathDoc = new XPathDocument(TMDocumentHelper.GetThreatModelDocumentAsMemoryStream(Doc));
                // The file is overwritten if it exists and is written as UTF-8.
                StreamWriter sw = new StreamWriter(directory + "\\" + htmlFile, false, System.Text.Encoding.UTF8);
                Xslt.Transform(XPathDoc, null, sw, null);
                sw.Flush();
                sw.Close();

                return true;

            }
            catch (Exception)
            {
                // Any failure in the steps above, including image writing and loading the XSLT,
                // ends here, and the method returns false.
                MessageBox.Show("Couldn't generate preview.", "Failure",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return false;
        }


        /// <summary>
        /// Builds a single MHT file with nothing written to an Images folder. The XSLT output is
        /// the first MIME part, followed by one Base64 part per DFD and threat tree image. Each
        /// part's Content-Location equals the relative path stored on the model, so the HTML's
        /// image references resolve inside the file. Image errors are shown but don't stop the
        /// report; an XSLT setup error or any later failure returns false.
        /// </summary>
        public static bool SaveThreatModelAsMht(TMDocumentData tmData, string directory, string mhtFile, string xsltFile)
        {
            try
            {
                // 1) First generate the DFD and ThreatTree images and the HTML file of the threatmodel in memory streams.
                string imageExtension = "";
                if (tmData.Config.ObjectsConfig.ReportImageFormat.Guid == ImageFormat.Png.Guid)
                {
                    imageExtension = "png";
                }
                if (tmData.Config.ObjectsConfig.ReportImageFormat.Guid == ImageFormat.Jpeg.Guid)
                {
                    imageExtension = "jpg";
                }
                if (tmData.Config.ObjectsConfig.ReportImageFormat.Guid == ImageFormat.Gif.Guid)
                {
                    imageExtension = "gif";
                }
                ThreatModelDocument Doc = tmData.ThreatModelDocument;
                int imageIndex = 0;

                // DFD and tree images are guarded separately, so a failure in one loop still lets
                // the other loop and the HTML run. Items handled before the exception keep their
                // encoded images.
                try
                {
                    // Generate the DFD images
                    foreach (DFD d in Doc.ThreatModel.DFDs)
                    {
                        if ((d.UseAlternateDfd && d.AlternateDfd != null) || d.Dfd != null)
                        {
                            string relPath = "Images\\DFD" + imageIndex + "." + imageExtension;
                            MemoryStream ms = new MemoryStream();
                            TMDocumentHelper.SaveDfdImageToStream(d, tmData, ms, tmData.Config.ObjectsConfig.ReportImageFormat);
                            d.ImageFileName = relPath;
                            // GetBase64String rewinds ms itself. Base64Image keeps the text until
                            // the MHT parts are written below, where it is cleared.
                            d.Base64Image = TMDocumentHelper.GetBase64String(ms);
                        }
                        ++imageIndex;
                    }
                }
                catch(Exception e)
                {
                    MessageBox.Show("An error occurred while generating DFD images:\r\n" + e.ToString(),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Generate the ThreatTree images
                imageIndex = 0;
                try
                {
                    foreach (Threat t in Doc.ThreatModel.Threats)
                    {
                        if (t.AssociatedThreatTree != null)
                        {
                            string relPath = "Images\\TT" + imageIndex + "." + imageExtension;
                            MemoryStream ms = new MemoryStream();
                            TMDocumentHelper.SaveThreatTreeImageToStream(t, tmData, ms, tmData.Config.ObjectsConfig.ReportImageFormat);
                            t.AssociatedThreatTree.ImageFileName = relPath;
                            t.AssociatedThreatTree.Base64Image = TMDocumentHelper.GetBase64String(ms);
                        }
                        ++imageIndex;
                    }
                }
                catch(Exception e)
                {
                    MessageBox.Show("An error occurred while generating Threat Tree images:\r\n" + e.ToString(),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Generate the HTML file
                XslTransform Xslt = new XslTransform();
                // Stays null unless the try below succeeds, and the method returns before
                // Transform in that case.
                XPathDocument XPathDoc = null;

                //We need to add path of executing assembly as XSLT does not
                //behave nicely with not fully qualified paths
                // If the path is fully qualified or relative already, we don't need to add the path of executing application.
                if (xsltFile.IndexOf("\\") < 0 && !Path.IsPathRooted(xsltFile))
                {
                    xsltFile = Application.StartupPath + "\\" + xsltFile;
                }
                try
                {
                    Xslt.Load(xsltFile);

                   XPathDoc = new XPathDocument(TMDocumentHelper.GetThreatModelDocumentAsMemoryStream(Doc));
                }
                catch (Exception e)
                {
                    MessageBox.Show("An error occurred while initializing the XSLT:\r\n" + e.ToString(),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }


                MemoryStream HtmlStream = new MemoryStream();
                // UTF8Encoding(false) writes no byte order mark, so the decoded HTML doesn't begin
                // with a stray U+FEFF inside the MIME part.
                StreamWriter sw = new StreamWriter(HtmlStream, new UTF8Encoding(false));
                Xslt.Transform(XPathDoc, null, sw, null);
                sw.Flush();

                // 2) Concatenate streams with the MHT data
                StringBuilder MhtData = new StringBuilder();
                // A fresh GUID for each report makes a boundary string that is very unlikely to
                // appear in the HTML or the Base64 text.
                System.Guid MhtGuid = System.Guid.NewGuid();
                string MhtBoundary = "----=_NextPart_" + MhtGuid.ToString();

                // Append the MHT header
                MhtData.Append("From: <Saved by TMGui>\r\n"
                    + "Subject: " + Doc.ThreatModel.GetSingleLineDisplayName(64) + "\r\n");
                // The headers declare a multipart/related body whose root part is text/html.
                // Readers therefore show the HTML and look up its image references among the other
                // parts.
                MhtData.Append("MIME-Version: 1.0\r\n"
                    + "Content-Type: multipart/related;\r\n\tboundary=\""
                    + MhtBoundary + "\";\r\n\ttype=\"text/html\"\r\n");
                MhtData.Append("X-MimeOLE: Produced By Microsoft MimeOLE V5.00.2919.5600\r\n");
                MhtData.Append("\r\nThis is a multi-part message in MIME format.\r\n\r\n");
                // The header declares the boundary without dashes. Inside the body, each part
                // starts with "--" plus the boundary, so the prefix is added only after the header
                // has been written.
                MhtBoundary = "--" + MhtBoundary;

                // Append the MHT data for the HTML File
                MhtData.Append(MhtBoundary);
                MhtData.Append("\r\n");
                // The whole file is written as UTF-8, so the part is labelled UTF-8.
                MhtData.Append("Content-Type: text/html;\r\n\tcharset=\"utf-8\"\r\n"
                    + "Content-Transfer-Encoding: 8bit\r\nContent-Location: " + mhtFile + "\r\n\r\n");
                // The DOCTYPE is written ahead of the transform output, so the HTML part starts
                // with it whatever the stylesheet emits.
                MhtData.Append("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n");

                UTF8Encoding encoder = new UTF8Encoding();

                // The HTML is decoded to text so it can join the builder, and it is encoded to
                // UTF-8 again when the file is written. Only Length bytes of the buffer are read.
                MhtData.Append(encoder.GetString(HtmlStream.GetBuffer(), 0, (int)HtmlStream.Length));

                // Closing the writer also closes HtmlStream, whose Length can't be read
                // afterwards, so this comes after the decode.
                sw.Close();

                // Append the MHT data for the DFD images
                foreach (DFD d in Doc.ThreatModel.DFDs)
                {
                    // Only DFDs with encoded image text get a part. Clearing Base64Image
                    // afterwards keeps the encoded image from staying on the model once the report
                    // is done.
                    if (d.Base64Image != null && d.Base64Image != "")
                    {
                        MhtData.Append("\r\n\r\n");
                        MhtData.Append(MhtBoundary);
                        MhtData.Append("\r\n");
                        MhtData.Append("Content-Type: image/");
                        MhtData.Append(imageExtension);
                        MhtData.Append("\r\nContent-Transfer-Encoding: base64\r\nContent-Location: ");
                        MhtData.Append(d.ImageFileName);
                        MhtData.Append("\r\n\r\n");
                        MhtData.Append(d.Base64Image);
                        MhtData.Append("\r\n");
                        d.Base64Image = "";
                    }
                }

                // Append the MHT data for the ThreatTree images
                foreach (Threat t in Doc.ThreatModel.Threats)
                {
                    // Each threat with a tree gets a part, using the path and Base64 text set in
                    // the loop above, and the text is then cleared.
                    if (t.AssociatedThreatTree != null)
                    {
                        MhtData.Append("\r\n\r\n");
                        MhtData.Append(MhtBoundary);
                        MhtData.Append("\r\n");
                        MhtData.Append("Content-Type: image/");
                        MhtData.Append(imageExtension);
                        MhtData.Append("\r\nContent-Transfer-Encoding: base64\r\nContent-Location: ");
                        MhtData.Append(t.AssociatedThreatTree.ImageFileName);
                        MhtData.Append("\r\n\r\n");
                        MhtData.Append(t.AssociatedThreatTree.Base64Image);
                        MhtData.Append("\r\n");
                        t.AssociatedThreatTree.Base64Image = "";
                    }
                }

                // 3) Write the MHT file to the report directory
                using (FileStream fs = new FileStream(directory + "\\" + mhtFile, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    // FileMode.Create overwrites an existing file, and FileShare.Read lets other
                    // readers open it meanwhile. The text is encoded as UTF-8 with no byte order
                    // mark, matching the utf-8 charset declared for the HTML part.
                    string mhtText = MhtData.ToString();
                    UTF8Encoding utf8 = new UTF8Encoding();
                    // The array is sized with GetByteCount so it holds exactly the encoded text,
                    // with no trailing zero bytes in the file.
                    byte[] sendData = new byte[utf8.GetByteCount(mhtText)];
                    utf8.GetBytes(mhtText, 0, mhtText.Length, sendData, 0);
                    fs.Write(sendData, 0, sendData.Length);
                    fs.Flush();
                }

                return true;

            }
            catch (Exception e)
            {
                MessageBox.Show("An unknown error occurred while generating the report:\r\n" + e.ToString(),
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                return false;
            }
        }


        /// <summary>
        /// Loads templateFile and turns it into a new document that is not a template. Its version
        /// is stamped with the current object model version, the model's GUID is reset, and the
        /// title is applied. Returns null when the file doesn't exist. If the file can't be loaded,
        /// a message box is shown and null is returned, because the null document throws on its
        /// first member access.
        /// </summary>
        public static ThreatModelDocument CreateNewFromTemplate(string title, string templateFile)
        {
            ThreatModelDocument _ThreatModelDoc = null;
            
            // A bare file name is resolved against the application's startup folder, the same rule
            // used for XSLT files.
            if (templateFile.IndexOf("\\") < 0 && !Path.IsPathRooted(templateFile))
            {
                templateFile = Application.StartupPath + "\\" + templateFile;
            }
            if (File.Exists(templateFile))
            {
                using (FileStream fs = new FileStream(templateFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    try
                    {
                        _ThreatModelDoc = LoadDocumentFromStreamAsXml(fs);
                        if (_ThreatModelDoc.ThreatModel == null)
                        {
                            _ThreatModelDoc.ThreatModel = new ThreatModel();
                        }
                        if (_ThreatModelDoc.ProductsAndUsers == null)
                        {
                            _ThreatModelDoc.ProductsAndUsers = new ThreatModeling.Info.ProductsAndUsers();
                        }
                        _ThreatModelDoc.IsTemplate = false;
                        if (_ThreatModelDoc.DocumentVersion == null)
                        {
                            _ThreatModelDoc.DocumentVersion = new ThreatModelDocumentVersion();
                        }
                        // The template's recorded version is replaced, so the new document always
                        // carries the current object model version.
                        _ThreatModelDoc.DocumentVersion.DocumentVersionMajor = ThreatModelDocumentVersion.ObjectModelVersionMajor;
                        _ThreatModelDoc.DocumentVersion.DocumentVersionMinor = ThreatModelDocumentVersion.ObjectModelVersionMinor;
                        // TemplateName keeps the resolved path, which can differ from the name the
                        // caller passed.
                        _ThreatModelDoc.TemplateName = templateFile;
                        _ThreatModelDoc.ThreatModel.ResetGuid(true);
                        // A null title keeps the template's model name; CreateNew uses "Untitled"
                        // instead.
                        if (title != null)
                        {
                            _ThreatModelDoc.ThreatModel.Name = title;
                        }
                        // Same Configuration fallback order as in LoadDocumentFromStreamAsXml: the
                        // document's own, then the model's, then a new default.
                        if (_ThreatModelDoc.Configuration == null)
                        {
                            if (_ThreatModelDoc.ThreatModel.Configuration != null)
                            {
                                _ThreatModelDoc.Configuration = _ThreatModelDoc.ThreatModel.Configuration;
                            }
                            else
                            {
                                _ThreatModelDoc.Configuration = new TMGuiThreatModelConfig();
                            }
                        }

                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Default template exists but appears corrupt.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            
            return _ThreatModelDoc;
        }

        /// <summary>
        /// Builds an empty document entirely in memory, with the same members a template-based
        /// document ends up with. TemplateName is empty and the configuration is a new default. A
        /// null title becomes "Untitled".
        /// </summary>
        public static ThreatModelDocument CreateNew(string title)
        {
            ThreatModelDocument _ThreatModelDoc = new ThreatModelDocument();
            _ThreatModelDoc.ThreatModel = new ThreatModel();
            _ThreatModelDoc.ProductsAndUsers = new ThreatModeling.Info.ProductsAndUsers();
            _ThreatModelDoc.IsTemplate = false;
            if (_ThreatModelDoc.DocumentVersion == null)
            {
                _ThreatModelDoc.DocumentVersion = new ThreatModelDocumentVersion();
            }
            _ThreatModelDoc.DocumentVersion.DocumentVersionMajor = ThreatModelDocumentVersion.ObjectModelVersionMajor;
            _ThreatModelDoc.DocumentVersion.DocumentVersionMinor = ThreatModelDocumentVersion.ObjectModelVersionMinor;
            _ThreatModelDoc.TemplateName = "";
            _ThreatModelDoc.Configuration = new TMGuiThreatModelConfig();
            if (title != null)
            {
                _ThreatModelDoc.ThreatModel.Name = title;
            }
            else
            {
                _ThreatModelDoc.ThreatModel.Name = "Untitled";
            }
            return _ThreatModelDoc;
        }
    }
}
