using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace WallChanger
{
    class xmlHandler
    {
        /// <summary>
        /// Resolved once, when the handler is constructed, so the working directory must already be
        /// set by then; changing it later does not move the file.
        /// </summary>
        private string xmlFile= Path.Combine(System.Environment.CurrentDirectory, "WorldDisplay.cfg");
        private XmlDocument xmlDoc=new XmlDocument();
        bool xmlLoaded=false;

        /// <summary>
        /// Returns false when the file is missing and leaves the document empty. Malformed XML
        /// makes Load throw, and that exception is not caught here.
        /// </summary>
        public bool loadOptionsXml()
        {
            if (File.Exists(xmlFile))
            {
                xmlDoc.Load(xmlFile);
                if (xmlDoc != null)
                {
                    // Only this method sets the flag, so getBlockedList returns null after
                    // createXML alone.
                    xmlLoaded = true;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is loaded, or when BLOCKED is
        /// missing or has no children; callers must handle null.
        /// </summary>
        public ArrayList getBlockedList()
        {
            XmlNode _blockednode;
            ArrayList tmpList = new ArrayList();

            if (xmlLoaded)
            {
                _blockednode = xmlDoc.SelectSingleNode("//BLOCKED");
                if (_blockednode != null && _blockednode.HasChildNodes)
                {
                    // Every child must be an element, because Attributes is null on text nodes.
                    foreach (XmlNode _subnode in _blockednode)
                    {
                        if (_subnode.Attributes.Count > 0)
                        {
                            // The value is taken by position, not by name, so only the first
                            // attribute of each entry counts.
                            tmpList.Add(_subnode.Attributes[0].Value);
                        }
                    }
                    return tmpList;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the whole section with the list and saves the entire document, so edits pending
        /// in other sections are written too. Every item must be a string or the foreach cast
        /// throws. A document must have been loaded or created first, or DocumentElement is null.
        /// </summary>
        public void writeBlockedList(ArrayList blockedList)
        {
            XmlNode _node = xmlDoc.SelectSingleNode("//BLOCKED");
            if (_node == null)
            {
                _node = xmlDoc.CreateElement("BLOCKED");
                xmlDoc.DocumentElement.AppendChild(_node);
            }
            // Clears both the children and any attributes of the section.
            _node.RemoveAll();
            XmlNode _newNode;
            XmlAttribute _newAttribute;
            foreach (string _item in blockedList)
            {
                _newNode = xmlDoc.CreateNode(XmlNodeType.Element, "BLOCKEDITEM", xmlDoc.NamespaceURI);
                _newAttribute = xmlDoc.CreateAttribute("blockedItem");
                _newAttribute.Value = _item;
                _newNode.Attributes.Append(_newAttribute);
                _node.AppendChild(_newNode);
            }
            xmlDoc.Save(xmlFile);
            
        }

        /// <summary>
        /// Each entry is a "tag-url" string, and the tag is the text before the first '-'. Returns
        /// null when AREAS is missing or empty.
        /// </summary>
        public ArrayList getPanoramioAreasList()
        {
            XmlNode _areasnode = xmlDoc.SelectSingleNode("//AREAS");
            ArrayList tmpList = new ArrayList();

            if (_areasnode != null && _areasnode.HasChildNodes)
            {
                foreach (XmlNode _subnode in _areasnode)
                {
                    if (_subnode.Attributes.Count > 0)
                    {
                        tmpList.Add(_subnode.Attributes[0].Value);
                    }
                }
                return tmpList;
            }
            return null;
        }

        public void writePanoramioAreasList(ArrayList areasListArray)
        {
            XmlNode _areasnode = xmlDoc.SelectSingleNode("//AREAS");
            if (_areasnode == null)
            {
                _areasnode = xmlDoc.CreateElement("AREAS");
                xmlDoc.DocumentElement.AppendChild(_areasnode);
            }
            else
            {
                _areasnode.RemoveAll();
            }
            XmlNode _newNode;
            XmlAttribute _newAttribute;
            foreach (string _item in areasListArray)
            {
                _newNode = xmlDoc.CreateNode(XmlNodeType.Element, "AREA", xmlDoc.NamespaceURI);
                _newAttribute = xmlDoc.CreateAttribute("imageID");
                _newAttribute.Value = _item;
                _newNode.Attributes.Append(_newAttribute);
                _areasnode.AppendChild(_newNode);
            }
            xmlDoc.Save(xmlFile);
        }

        /// <summary>
        /// Text children have a null Attributes collection, so they go into the list as their
        /// InnerXml instead of being skipped.
        /// </summary>
        public ArrayList getPanoramioUsedImagesList()
        {
            XmlNode _usednode = xmlDoc.SelectSingleNode("//USEDIMAGES");
            ArrayList tmpList = new ArrayList();

            if (_usednode != null && _usednode.HasChildNodes)
            {
                foreach (XmlNode _subnode in _usednode)
                {
                    if (_subnode.Attributes != null && _subnode.Attributes.Count > 0)
                    {
                        tmpList.Add(_subnode.Attributes[0].Value);
                    }
                    else
                    {
                        tmpList.Add(_subnode.InnerXml);
                    }
                }
                return tmpList;
            }
            return null;
        }

        public void writePanoramioUsedImages(ArrayList usedImagesList)
        {
            XmlNode _usednode = xmlDoc.SelectSingleNode("//USEDIMAGES");
            if (_usednode == null)
            {
                _usednode = xmlDoc.CreateElement("USEDIMAGES");
                xmlDoc.DocumentElement.AppendChild(_usednode);
            }
            _usednode.RemoveAll();

            XmlNode _newNode;
            XmlAttribute _newAttribute;
            foreach (string _item in usedImagesList)
            {
                _newNode = xmlDoc.CreateNode(XmlNodeType.Element, "USEDIMAGE", xmlDoc.NamespaceURI);
                _newAttribute = xmlDoc.CreateAttribute("imageID");
                _newAttribute.Value = _item;
                _newNode.Attributes.Append(_newAttribute);
                _usednode.AppendChild(_newNode);
            }
            xmlDoc.Save(xmlFile);
            // The document is reloaded from disk, so it matches exactly what was saved.
            xmlDoc.Load(xmlFile);
        }

        /// <summary>
        /// Returns null when FAVORITES is missing or empty. Entries are returned in file order,
        /// which is the order they rotate in.
        /// </summary>
        public ArrayList getFavoriteList()
        {
            XmlNode _subnode = xmlDoc.SelectSingleNode("//FAVORITES");
            ArrayList tmpList = new ArrayList();

            if (_subnode != null && _subnode.HasChildNodes)
            {
                foreach (XmlNode _images in _subnode)
                {
                    if (_images.Attributes.Count > 0)
                    {
                        tmpList.Add(_images.Attributes[0].Value);
                    }
                }
                return tmpList;
            }
            return null;
        }

        public void writeFavoriteList(ArrayList favoriteList)
        {
            XmlNode _subnode = xmlDoc.SelectSingleNode("//FAVORITES");
            if (_subnode != null)
            {
                _subnode.RemoveAll();
            }
            else
            {
                _subnode = xmlDoc.CreateElement("FAVORITES");
                xmlDoc.DocumentElement.AppendChild(_subnode);
            }
            XmlNode _newNode;
            XmlAttribute _newAttribute;
            foreach (string _item in favoriteList)
            {
                _newNode = xmlDoc.CreateNode(XmlNodeType.Element, "FAVORITE", xmlDoc.NamespaceURI);
                _newAttribute = xmlDoc.CreateAttribute("favImg");
                _newAttribute.Value = _item;
                _newNode.Attributes.Append(_newAttribute);
                _subnode.AppendChild(_newNode);
            }
            xmlDoc.Save(xmlFile);
        }

        public ArrayList getLocalImageList()
        {
            XmlNode _subnode = xmlDoc.SelectSingleNode("//LOCALIMAGES");
            ArrayList tmpList = new ArrayList();

            if (_subnode != null && _subnode.HasChildNodes)
            {
                foreach (XmlNode _images in _subnode)
                {
                    if (_images.Attributes.Count > 0)
                    {
                        tmpList.Add(_images.Attributes[0].Value);
                    }
                }
                return tmpList;
            }
            return null;
        }

        public void writeLocalImageList(ArrayList localImageList)
        {
            XmlNode _subnode = xmlDoc.SelectSingleNode("//LOCALIMAGES");
            if (_subnode != null)
            {
                _subnode.RemoveAll();
            }
            else
            {
                _subnode = xmlDoc.CreateElement("LOCALIMAGES");
                xmlDoc.DocumentElement.AppendChild(_subnode);
            }
            XmlNode _newNode;
            XmlAttribute _newAttribute;
            foreach (string _item in localImageList)
            {
                _newNode = xmlDoc.CreateNode(XmlNodeType.Element, "LOCALIMAGE", xmlDoc.NamespaceURI);
                _newAttribute = xmlDoc.CreateAttribute("localImg");
                _newAttribute.Value = _item;
                _newNode.Attributes.Append(_newAttribute);
                _subnode.AppendChild(_newNode);
            }
            xmlDoc.Save(xmlFile);
        }

        /// <summary>
        /// The attribute order written here is a contract: getMasterOptions reads positions 2 to 7
        /// by index. The order is 0 enableAutoAtStart, 1 autoChangeInterval, 2 startMinimized, 3
        /// usePanImages, 4 useLocalImages, 5 useFavImages, 6 currentFavIndex, 7 currentLocalIndex.
        /// </summary>
        public void writeMasterOptions()
        {
            XmlNode _optionRootNode = xmlDoc.SelectSingleNode("//OPTIONS"); //the main root node

            if (_optionRootNode != null) //need to check if it exists first and then remove the child otherwise we get duplicates
            {
                _optionRootNode.RemoveAll();
            }
            else
            {
                _optionRootNode = xmlDoc.CreateElement("OPTIONS");
                xmlDoc.DocumentElement.AppendChild(_optionRootNode);
            }

            XmlAttribute _newAttribute;
            XmlNode _newNode;
            _newNode = xmlDoc.CreateNode(XmlNodeType.Element, "MASTEROPTIONS", xmlDoc.NamespaceURI);

            _newAttribute = xmlDoc.CreateAttribute("enableAutoAtStart");
            // bool.ToString gives "True" or "False", which are the exact, case-sensitive strings
            // the reader compares against.
            _newAttribute.Value = Program.mainFormRef.chkAutoChangeEnabledOnStart.Checked.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _newAttribute = xmlDoc.CreateAttribute("autoChangeInterval");
            _newAttribute.Value = Program.mainFormRef.trackInterval.Value.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _newAttribute = xmlDoc.CreateAttribute("startMinimized");
            _newAttribute.Value = Program.mainFormRef.chkStartMinimized.Checked.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _newAttribute = xmlDoc.CreateAttribute("usePanImages");
            _newAttribute.Value = Program.mainFormRef.chkUsePanImages.Checked.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _newAttribute = xmlDoc.CreateAttribute("useLocalImages");
            _newAttribute.Value = Program.mainFormRef.chkUseLocalImages.Checked.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _newAttribute = xmlDoc.CreateAttribute("useFavImages");
            _newAttribute.Value = Program.mainFormRef.chkUseFavimages.Checked.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _newAttribute = xmlDoc.CreateAttribute("currentFavIndex");
            _newAttribute.Value = Program.mainFormRef.currentFavImage.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _newAttribute = xmlDoc.CreateAttribute("currentLocalIndex");
            _newAttribute.Value = Program.mainFormRef.currentLocalImage.ToString();
            _newNode.Attributes.Append(_newAttribute);

            _optionRootNode.AppendChild(_newNode);

            xmlDoc.Save(xmlFile);
        }

        /// <summary>
        /// Only switches checkboxes on, never off, so unchecked comes from the form's own defaults.
        /// Only the first child of OPTIONS is read.
        /// </summary>
        public void getMasterOptions()
        {
            XmlNode _optionRootNode = xmlDoc.SelectSingleNode("//OPTIONS"); //the main root node

            if (_optionRootNode != null)
            {
                if (_optionRootNode.HasChildNodes)
                {
                    // The first two attributes are looked up by name. If either is absent the
                    // indexer returns null and .Value throws.
                    if (_optionRootNode.ChildNodes[0].Attributes.Count > 0)
                    {
                        // Convert.ToInt32 throws on non-numeric text, and TrackBar.Value throws
                        // when the number lies outside its Minimum..Maximum range.
                        Program.mainFormRef.trackInterval.Value = Convert.ToInt32(_optionRootNode.ChildNodes[0].Attributes["autoChangeInterval"].Value);
                        if (_optionRootNode.ChildNodes[0].Attributes["enableAutoAtStart"].Value == "True")
                        {
                            Program.mainFormRef.chkAutoChangeEnabledOnStart.Checked = true;
                            Program.mainFormRef.chkEnabled.Checked = true;
                        }
                        else
                        {
                            // This gives the tray menu the label that matches auto changes being
                            // off at start.
                            Program.mainFormRef.disableWallpaperChangesToolStripMenuItem.Text = "Enable Auto Wallpaper Changes";
                        }
                        // The count guards let files holding fewer attributes still load, leaving
                        // the later options at their defaults.
                        if (_optionRootNode.ChildNodes[0].Attributes.Count > 2)
                        {
                            if (_optionRootNode.ChildNodes[0].Attributes[2].Value == "True")
                            {
                                Program.mainFormRef.chkStartMinimized.Checked = true;
                            }
                        }
                        if (_optionRootNode.ChildNodes[0].Attributes.Count > 3)
                        {
                            if (_optionRootNode.ChildNodes[0].Attributes[3].Value == "True")
                            {
                                Program.mainFormRef.chkUsePanImages.Checked = true;
                            }
                        }
                        if (_optionRootNode.ChildNodes[0].Attributes.Count > 4)
                        {
                            if (_optionRootNode.ChildNodes[0].Attributes[4].Value == "True")
                            {
                                Program.mainFormRef.chkUseLocalImages.Checked = true;
                            }
                        }
                        if (_optionRootNode.ChildNodes[0].Attributes.Count > 5)
                        {
                            if (_optionRootNode.ChildNodes[0].Attributes[5].Value == "True")
                            {
                                Program.mainFormRef.chkUseFavimages.Checked = true;
                            }
                        }
                        if (_optionRootNode.ChildNodes[0].Attributes.Count > 6)
                        {
                            Program.mainFormRef.currentFavImage = Convert.ToInt32(_optionRootNode.ChildNodes[0].Attributes[6].Value);
                        }
                        if (_optionRootNode.ChildNodes[0].Attributes.Count > 7)
                        {
                            Program.mainFormRef.currentLocalImage = Convert.ToInt32(_optionRootNode.ChildNodes[0].Attributes[7].Value);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Overwrites any existing file with six empty sections. This is the same layout
        /// Harness.config writes.
        /// </summary>
        public void createXML()
        {
            xmlDoc.LoadXml("<ROOT><OPTIONS></OPTIONS><LOCALIMAGES></LOCALIMAGES><AREAS></AREAS><BLOCKED></BLOCKED><USEDIMAGES></USEDIMAGES><FAVORITES></FAVORITES></ROOT>");
            xmlDoc.Save(xmlFile);
            xmlDoc.Load(xmlFile);
        }
    }
}
