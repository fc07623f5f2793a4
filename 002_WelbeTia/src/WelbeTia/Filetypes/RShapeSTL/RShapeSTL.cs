/*
 * Builds a job archive from in-memory state. General holds job metadata, Configurations holds
 * optional settings, Package and Box hold packaging values, and Parts holds RShapePart entries
 * that carry raw STL bytes. SaveToFile first checks IsValid, then CreateRShapeJobXML turns that
 * state into an XmlDocument. CreateZIPArchive then writes the XML as rshapejob.xml, followed by
 * one entry per distinct part filename, into a password-protected ZIP. Parts must be added with
 * AddPart or AddParts before saving, and each part's STL array must be set. After Dispose, General
 * and Configurations are null, so the instance must not be used again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace WelbeTia.Filetypes.RShapeSTL
{
    public class RShapeSTL : IDisposable
    {
        /// <summary>
        /// Password applied by CreateZIPArchive to every entry it writes; anything reading the
        /// archive needs the same value.
        /// </summary>
        const string Password = "ZIP_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Name here drives both IsValid and Filename, and all fields are written into the general
        /// element of the job XML.
        /// </summary>
        private General General = new General();
        private Configurations Configurations = new Configurations();
        private Package Package = new Package();
        /// <summary>
        /// Box.ID decides in CreateRShapeJobXML whether min and max come from Box (non-empty ID) or
        /// from Package (empty ID).
        /// </summary>
        private Box Box = new Box();
        public bool IsValid
        {
            get
            {
                // Only the job name and the first part are inspected; later parts are never
                // checked. RShapePart.Filename always ends in ".stl", so its check passes whenever
                // Parts[0] exists.
                var isValid = false;
                //is valid if at least a filename and the type are set!
                if (!string.IsNullOrEmpty(this.General.Name) && this.Parts.Count > 0 && !string.IsNullOrEmpty(this.Parts[0].Name) && !string.IsNullOrEmpty(this.Parts[0].Type) && !string.IsNullOrEmpty(this.Parts[0].Filename))
                {
                    isValid = true;
                }
                return isValid;

            }
        }
        public string Name
        {
            get { return this.General.Name; }
            set { this.General.Name = value; }
        }
        /// <summary>
        /// Configuration values left empty are omitted from the XML, and the configurations element
        /// is dropped entirely when all four are empty.
        /// </summary>
        public string MachineConfiguration
        {
            get
            {
                return this.Configurations.Machine;
            }
            set
            {
                this.Configurations.Machine = value;
            }
        }
        public string MaterialConfiguration
        {
            get
            {
                return this.Configurations.Material;
            }
            set
            {
                this.Configurations.Material = value;
            }
        }
        public string Platform
        {
            get
            {
                return this.Configurations.Platform;
            }
            set
            {
                this.Configurations.Platform = value;
            }
        }
        public string Output
        {
            get
            {
                return this.Configurations.Output;
            }
            set
            {
                this.Configurations.Output = value;
            }
        }
        //the indication is used to determine the properties of the jobs.
        //for most of the cases we will use only one part with the same indication
        public string Indication
        {
            // Returns an empty string rather than null when no parts were added, so callers can
            // compare without a null check.
            get
            {
                if (this.Parts.Count > 0)
                {
                    return this.Parts[0].Type;
                }

                return "";

            }
        }
        public string Filename
        {
            get
            {
                // Example: Name "job1" gives "job1.rshapestl"; an empty Name gives ".rshapestl".
                // SaveToFile does not use this value, because the caller supplies the path.
                return General.Name + ".rshapestl";

            }
        }

        /// <summary>
        /// Order is preserved into both the parts element and the ZIP entries; the same part may be
        /// added twice.
        /// </summary>
        internal List<RShapePart> Parts = new List<RShapePart>();

        /// <summary>
        /// Name defaults to empty, so IsValid stays false and SaveToFile returns false until Name
        /// is set and a part is added.
        /// </summary>
        public RShapeSTL(string manufacturer, string application, string version, string name = "", string comments = "", bool keepGroupsTogether = false, bool keepSubGroupsTogether = false)
        {
            this.General.Name = name;
            this.General.Comments = comments;
            this.General.KeepGroupsTogether = keepGroupsTogether;
            this.General.KeepSubGroupsTogether = keepSubGroupsTogether;

            this.General.Source.Manufacturer = manufacturer;
            this.General.Source.Application = application;
            this.General.Source.Version = version;
        }
        public RShapeSTL(string filename)
        {
            this.LoadFromFile(filename);
        }

        public void Dispose()
        {
            // After this, Name, IsValid and SaveToFile would dereference null and throw.
            this.General = null;
            this.Configurations = null;

            foreach (var part in this.Parts)
            {
                // Parts are the caller's objects, added by reference, so their STL arrays are
                // cleared for the caller as well.
                part.STL = null;
            }
            this.Parts.Clear();
        }
        public void AddPart(RShapePart part)
        {
            // Stores the reference, not a copy; changes made to the part before saving appear in
            // the output.
            this.Parts.Add(part);
        }
        public void AddParts(List<RShapePart> parts)
        {
            foreach (var part in parts)
            {
                this.Parts.Add(part);
            }
        }
        /// <summary>
        /// Returns false without touching the disk when IsValid fails. Otherwise returns true on
        /// success, and any I/O or ZIP exception propagates after the partial file is deleted.
        /// </summary>
        public bool SaveToFile(string filepath)
        {
            if (this.IsValid)
            {
                var xmlRShapeJob = this.CreateRShapeJobXML();

                return this.CreateZIPArchive(xmlRShapeJob, filepath);
            }
            return false;
        }
        public bool LoadFromFile(string filename)
        {
            return true;
        }

        /// <summary>
        /// Produces a welbetiajob root holding general, then optional configurations, then parts,
        /// with one part element per Parts entry in list order.
        /// </summary>
        private XmlDocument CreateRShapeJobXML()
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("welbetiajob");

            root.SetAttribute("xmlns", "http://tempuri.org/XMLSchema.xsd");
            root.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            root.SetAttribute("xsi:schemaLocation", "http://tempuri.org/XMLSchema.xsd rshapejob.xsd");

            XmlElement general = document.CreateElement("general");
            XmlElement generalName = document.CreateElement("name");
            generalName.InnerText = this.General.Name;
            general.AppendChild(generalName);

            XmlElement generalComments = document.CreateElement("comments");
            generalComments.InnerText = this.General.Comments;
            general.AppendChild(generalComments);

            XmlElement generalKeepGroupsTogether = document.CreateElement("keepgroupstogether");
            // bool.ToString writes "True" or "False" with a capital letter.
            generalKeepGroupsTogether.InnerText = this.General.KeepGroupsTogether.ToString();
            general.AppendChild(generalKeepGroupsTogether);

            XmlElement generalKeepSubGroupsTogether = document.CreateElement("keepsubgroupstogether");
            generalKeepSubGroupsTogether.InnerText = this.General.KeepSubGroupsTogether.ToString();
            general.AppendChild(generalKeepSubGroupsTogether);

            XmlElement generalSource = document.CreateElement("source");

            XmlElement generalSourceManufacturer = document.CreateElement("manufacturer");
            generalSourceManufacturer.InnerText = this.General.Source.Manufacturer;
            generalSource.AppendChild(generalSourceManufacturer);

            XmlElement generalSourceApplication = document.CreateElement("application");
            generalSourceApplication.InnerText = this.General.Source.Application;
            generalSource.AppendChild(generalSourceApplication);

            XmlElement generalSourceVersion = document.CreateElement("version");
            generalSourceVersion.InnerText = this.General.Source.Version;
            generalSource.AppendChild(generalSourceVersion);

            general.AppendChild(generalSource);
            root.AppendChild(general);

            XmlElement configurations = document.CreateElement("configurations");
            if (!String.IsNullOrEmpty(this.Configurations.Machine))
            {
                XmlElement machine = document.CreateElement("machine");
                machine.InnerText = this.Configurations.Machine;
                configurations.AppendChild(machine);
            }
            if (!String.IsNullOrEmpty(this.Configurations.Material))
            {
                XmlElement material = document.CreateElement("material");
                material.InnerText = this.Configurations.Material;
                configurations.AppendChild(material);
            }
            if (!String.IsNullOrEmpty(this.Configurations.Platform))
            {
                XmlElement platform = document.CreateElement("platform");
                platform.InnerText = this.Configurations.Platform;
                configurations.AppendChild(platform);
            }
            if (!String.IsNullOrEmpty(this.Configurations.Output))
            {
                XmlElement output = document.CreateElement("output");
                output.InnerText = this.Configurations.Output;
                configurations.AppendChild(output);
            }
            // Appended only if at least one configuration value was non-empty.
            if (configurations.ChildNodes.Count > 0)
            {
                root.AppendChild(configurations);
            }

            XmlElement parts = document.CreateElement("parts");
            parts.SetAttribute("packageboxid", this.Box.ID);
            parts.SetAttribute("packageboxindex", this.Package.BoxIndex.ToString());
            parts.SetAttribute("packageboxcount", this.Box.PackageCount.ToString());

            // Example: Box.ID "B1" with Box.Max 10 writes max="10"; with Box.ID "" the value comes
            // from Package.Max. Both default to 0 in this class.
            parts.SetAttribute("max", (this.Box.ID != "" ? this.Box.Max : this.Package.Max).ToString());
            parts.SetAttribute("min", (this.Box.ID != "" ? this.Box.Min : this.Package.Min).ToString());
            // Mode defaults to 1 with the description "Standard" in Package.
            parts.SetAttribute("packagemode", this.Package.Mode.ToString());
            parts.SetAttribute("packagemodetext", this.Package.ModeDescription);

            foreach (var part in this.Parts)
            {
                XmlElement part_segment = document.CreateElement("part");
                part_segment.SetAttribute("name", part.Name);
                part_segment.SetAttribute("type", part.Type);
                part_segment.SetAttribute("group", part.Group);
                part_segment.SetAttribute("subgroup", part.SubGroup);
                part_segment.SetAttribute("priority", part.Priority.ToString());

                // The orientation element is written only when Orientation is set, and
                // PartOrientation.Virtual is never serialized.
                if (part.Orientation != null)
                {
                    XmlElement orientation = document.CreateElement("orientation");

                    XmlElement orientationX = document.CreateElement("x");
                    // double.ToString follows the current culture; swapping comma for dot turns
                    // "1,5" into "1.5", so the XML is the same under comma-decimal cultures.
                    orientationX.InnerText = part.Orientation.X.ToString().Replace(',', '.');
                    orientation.AppendChild(orientationX);

                    XmlElement orientationY = document.CreateElement("y");
                    orientationY.InnerText = part.Orientation.Y.ToString().Replace(',', '.');
                    orientation.AppendChild(orientationY);

                    XmlElement orientationZ = document.CreateElement("z");
                    orientationZ.InnerText = part.Orientation.Z.ToString().Replace(',', '.');
                    orientation.AppendChild(orientationZ);

                    part_segment.AppendChild(orientation);
                }

                XmlElement file = document.CreateElement("file");
                // This text matches the ZIP entry name that CreateZIPArchive derives from the same
                // Filename property.
                file.InnerText = part.Filename;
                part_segment.AppendChild(file);

                parts.AppendChild(part_segment);
            }

            root.AppendChild(parts);

            document.AppendChild(root);

            return document;
        }
        private bool CreateZIPArchive(XmlDocument xmlRShapeJob, string filepath)
        {
            bool isValid = false;
            try
            {
                // File.Create overwrites any existing file at filepath.
                using (FileStream zipFile = File.Create(filepath))
                {
                    using (ZipOutputStream zipStream = new ZipOutputStream(zipFile))
                    {
                        // Set before the first PutNextEntry so that every entry added afterwards
                        // is encrypted with it.
                        zipStream.Password = Password;

                        var filenameXmlEntry = new ZipEntry("rshapejob.xml");
                        zipStream.PutNextEntry(filenameXmlEntry);

                        // OuterXml carries no XML declaration, so one is prepended by hand;
                        // Encoding.UTF8.GetBytes writes no byte-order mark.
                        using (var xmlFileStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>\r\n" + xmlRShapeJob.OuterXml)))
                        {
                            xmlFileStream.CopyTo(zipStream);
                        }
                        zipStream.CloseEntry();

                        // Parts sharing a Filename get one entry and the first part's bytes win.
                        // Example: two parts with empty Id and Name "crown" both map to crown.stl;
                        // only the first array is stored, while both part elements reference it.
                        var stlAdded = new List<string>();
                        foreach (var part in this.Parts)
                        {
                            string filenameSTLEntry = part.Filename;
                            if (!stlAdded.Contains(filenameSTLEntry))
                            {
                                var stlFileEntry = new ZipEntry(filenameSTLEntry);
                                zipStream.PutNextEntry(stlFileEntry);
                                // A part whose STL is null throws here, which lands in the catch
                                // below and removes the file.
                                zipStream.Write(part.STL, 0, part.STL.Length);
                                zipStream.CloseEntry();

                                stlAdded.Add(filenameSTLEntry);
                            }
                        }

                        // Finish writes the ZIP central directory; isValid turns true only after
                        // this succeeds.
                        zipStream.Finish();
                        isValid = true;
                    }
                }
            }
            catch (Exception)
            {
                // No partial archive is left behind, and the caller gets the exception's detail.
                if (File.Exists(filepath))
                    File.Delete(filepath);
                throw;
            }
            // On any failure the method throws instead of returning, so a normal return is always
            // true.
            return isValid;
        }
    }
    public class General
    {
        public string Name = "";
        public string Comments = "";
        public bool KeepGroupsTogether;
        public bool KeepSubGroupsTogether;
        public Source Source = new Source();
    }
    public class Source
    {
        public string Manufacturer = "";
        public string Application = "";
        public string Version = "";
    }
    public class Configurations
    {
        public string Machine = "";
        public string Material = "";
        public string Platform = "";
        public string Output = "";
    }
    public class Package
    {
        public int Min;
        public int Max;
        public int BoxIndex;
        public int Mode = 1;
        public string ModeDescription = "Standard";
    }
    public class Box
    {
        public int PackageCount;
        public int Min;
        public int Max;
        public string ID = "";
    }
    public class RShapePart
    {

        public string Id = "";
        public string Name = "";
        public string Type = "";
        public string Group = "";
        public string SubGroup = "";
        public int Priority;
        public byte[] STL;
        public PartOrientation Orientation;
        public string Filename
        {
            // Id takes precedence over Name. Example: Id "p7" gives "p7.stl"; Id "" with Name
            // "crown" gives "crown.stl".
            get { return this.Id != "" ? this.Id + ".stl" : this.Name + ".stl"; }
        }
    }
    public class PartOrientation
    {
        public double X;
        public double Y;
        public double Z;
        public double Virtual;
    }

}
