/*
 * Keeps the GUI's single in-memory threat model document together with its file name, saved flag
 * and two change flags, and moves it to and from disk. On save, a ".tmc" extension selects the
 * compressed form. On load, the file's leading bytes are compared with a fixed header to choose
 * between compressed and plain XML. The constructors, the ThreatModelDocument setter,
 * NewThreatModel and a successful load with products and users attach a handler to the
 * products-and-users object, so changes there raise the change flags. Serialization, templates and
 * HTML or MHT export are handed to TMDocumentHelper.
 */
using System;
using ThreatModeling;
using ThreatModeling.Info;
using System.Collections;
using System.Xml.Serialization;
using System.IO;


namespace TMGui
{
    // Holds the threat model document and a few variables for the GUI
    public class TMDocumentData
    {
        /// <summary>
        /// Carries the output directory, HTML file name and XSLT file name that the HTML and MHT
        /// export methods pass on to the helper.
        /// </summary>
        public class TMSaveStruct
        {
            public string Directory = "";
            public string HtmlFile = "";
            public string XsltFile = "";
            public string Xslt = null;

            public TMSaveStruct()
            {
            }
        }

        #region Fields
        /// <summary>
        /// Set by the ObjectChanged handler on any products-and-users change; cleared when a new
        /// document is assigned, created or loaded, or when the property is set to false.
        /// </summary>
        protected bool _ProductsAndUsersChanged = false;
        /// <summary>
        /// Set only when a change arrives while the configuration is not in online mode; within
        /// this class only its property setter clears it.
        /// </summary>
        protected bool _OfflineProductsAndUsersChanged = false;
        /// <summary>
        /// Used by SaveThreatModel and LoadThreatModel when they are given a null file name.
        /// </summary>
        protected string _ThreatModelFilename = "Untitled.tmd";
        /// <summary>
        /// Becomes true after a successful load or a save with SetFileName, and false after a new
        /// model is created or a ThreatModel is assigned.
        /// </summary>
        protected bool _ThreatModelSaved = false;

        protected ThreatModelDocument _tmd;
        protected TMRegistryConfig _RegConfig;

        #endregion

        #region Properties

        public bool OfflineProductsAndUsersChanged
        {
            get
            {
                return _OfflineProductsAndUsersChanged;
            }
            set
            {
                _OfflineProductsAndUsersChanged = value;
            }
        }
        public bool ProductsAndUsersChanged
        {
            get
            {
                return _ProductsAndUsersChanged;
            }
            set
            {
                _ProductsAndUsersChanged = value;
                // Clearing the flag also tells the products-and-users tree to mark its objects
                // unchanged, so per-object state is reset too; setting it to true only sets the
                // flag.
                if (!value && _tmd != null && _tmd.ProductsAndUsers != null)
                    _tmd.ProductsAndUsers.RecursiveUnchanged();
            }
        }

        public ThreatModelDocument ThreatModelDocument
        {
            get
            {
                return _tmd;
            }
            set
            {
                // The flag is cleared because none of the incoming document's changes have been
                // seen yet, and the old handler is detached so the replaced document no longer
                // raises flags here.
                _ProductsAndUsersChanged = false;
                if (_tmd != null && _tmd.ProductsAndUsers != null)
                    _tmd.ProductsAndUsers.ObjectChanged -= new ObjectChangedEventHandler(ProductsAndUsers_ObjectChanged);
                _tmd = value;
                // Unlike the getters, this line needs both value and its ProductsAndUsers to be
                // non-null.
                _tmd.ProductsAndUsers.ObjectChanged += new ObjectChangedEventHandler(ProductsAndUsers_ObjectChanged);
            }
        }

        public ThreatModel ThreatModel
        {
            get
            {
                if(_tmd != null)
                    return _tmd.ThreatModel;
                else
                    return null;
            }
            set
            {
                // Creates an empty document if none exists, so a model can be assigned before
                // anything is loaded.
                if (_tmd == null)
                    _tmd = new ThreatModelDocument();
                _ThreatModelSaved = false;
                // The file name follows the model name: a model named "Payments" becomes
                // "Payments.tmd", and the model counts as unsaved.
                _ThreatModelFilename = value.Name + ".tmd";
                _tmd.ThreatModel = value;
            }
        }
        public ArrayList Users
        {
            get
            {
                // With no document or no products and users, a fresh empty list is returned, so
                // callers can iterate without null checks, but items added to that list are not
                // kept.
                if (_tmd != null && _tmd.ProductsAndUsers != null)
                    return _tmd.ProductsAndUsers.Users;
                else
                    return new ArrayList();
            }
        }
        public ArrayList Products
        {
            get
            {
                if (_tmd != null && _tmd.ProductsAndUsers != null)
                    return _tmd.ProductsAndUsers.Products;
                else
                    return new ArrayList();
            }
        }

        [XmlIgnoreAttribute]
        public TMRegistryConfig Config
        {
            get
            {
                return _RegConfig;
            }
            set
            {
                _RegConfig = value;
            }
        }

        [XmlIgnoreAttribute]
        public ProductsAndUsers ProductsAndUsers
        {
            get
            {
                if (_tmd != null)
                    return _tmd.ProductsAndUsers;
                else
                    return null;
            }
        }
        public string ThreatModelFilename
        {
            get
            {
                return _ThreatModelFilename;
            }
            set
            {
                _ThreatModelFilename = value;
            }
        }
        public bool ThreatModelSaved
        {
            get
            {
                return _ThreatModelSaved;
            }
            set
            {
                _ThreatModelSaved = value;
            }
        }


        #endregion

        #region Constructor and Destructor

        public TMDocumentData()
        {
            _tmd = new ThreatModelDocument();
            // An empty products-and-users object is created so that the handler and the list
            // properties have something to work on; Config stays unset until it is assigned.
            _tmd.ProductsAndUsers = new ProductsAndUsers();
            _tmd.ProductsAndUsers.ObjectChanged += new ObjectChangedEventHandler(ProductsAndUsers_ObjectChanged);
        }

        public TMDocumentData(ThreatModel tm, ProductsAndUsers pu, TMRegistryConfig rc)
        {
            _tmd = new ThreatModelDocument();
            _tmd.ThreatModel = tm;
            // A null pu is replaced by an empty object so the handler can always be attached
            // below.
            if (pu != null)
                _tmd.ProductsAndUsers = pu;
            else
                _tmd.ProductsAndUsers = new ProductsAndUsers();

            _RegConfig = rc;
            _tmd.ProductsAndUsers.ObjectChanged += new ObjectChangedEventHandler(ProductsAndUsers_ObjectChanged);
        }

        /// <summary>
        /// Detaches the change handler from the products-and-users object when this instance is
        /// finalized.
        /// </summary>
        ~TMDocumentData()
        {
            if (_tmd != null && _tmd.ProductsAndUsers != null)
                _tmd.ProductsAndUsers.ObjectChanged -= new ObjectChangedEventHandler(ProductsAndUsers_ObjectChanged);
        }

        #endregion

        //Public functions
        public MemoryStream GetThreatModelAsMemoryStream()
        {
            return TMDocumentHelper.GetThreatModelAsMemoryStream(_tmd);
        }
        public MemoryStream GetThreatModelDocumentAsMemoryStream()
        {
            return TMDocumentHelper.GetThreatModelDocumentAsMemoryStream(_tmd);
        }
        public string GetThreatModelDocumentAsXml()
        {
            return TMDocumentHelper.GetThreatModelDocumentAsXml(_tmd);
        }

        public bool NewThreatModel(string title,string templateFile)
        {
            // The current document is kept so that a failed creation leaves it in place.
            ThreatModelDocument previous = _tmd;
            if (templateFile == null)
            {
                this._tmd = TMDocumentHelper.CreateNew(title);
            }
            else
            {
                this._tmd = TMDocumentHelper.CreateNewFromTemplate(title, templateFile);
            }
			if (_tmd != null)
			{
				// A null title gives "Untitled.tmd", and a title of "Risk" gives "Risk.tmd".
				if (title != null)
					_ThreatModelFilename = title + ".tmd";
				else
					_ThreatModelFilename = "Untitled.tmd";
				_ThreatModelSaved = false;
				_tmd.ProductsAndUsers.ObjectChanged += new ObjectChangedEventHandler(ProductsAndUsers_ObjectChanged);
				_ProductsAndUsersChanged = false;
				return true;
			}
			else
			{
				_tmd = previous;
				return false;
			}
        }


        public bool SaveThreatModelAsTemplate(string Filename)
        {
            if (Filename == null)
                return false;
            // FileMode.Create replaces any existing file; unlike SaveThreatModel, this method does
            // not catch exceptions.
            using (System.IO.FileStream stream = new System.IO.FileStream(Filename, System.IO.FileMode.Create))
            {
                TMDocumentHelper.SaveTemplateToStreamAsXml(_tmd, stream);
            }
            return true;
        }
        public bool SaveThreatModel(string Filename)
        {
            return this.SaveThreatModel(Filename, true);
        }
        public bool SaveThreatModel(string Filename, bool SetFileName)
        {
            // A null name falls back to the current file name, for example "Untitled.tmd" on a new
            // document.
            if (Filename == null)
                Filename = _ThreatModelFilename;
            // The extension check is case-sensitive: "model.tmc" is compressed and "model.TMC" is
            // written as plain XML.
            bool compressed = Filename.EndsWith(".tmc");
			bool returnValue = true;
			try
			{
				using (System.IO.FileStream fileStream = new System.IO.FileStream(Filename, System.IO.FileMode.Create))
				{
					if (!compressed)
					{
						TMDocumentHelper.SaveDocumentToStreamAsXml(_tmd, fileStream);
					}
					else
					{
						// The XML is written to memory first and rewound so the compressor reads
						// it from the start, after the header bytes have gone to the file.
						MemoryStream msXml = new MemoryStream();
						TMDocumentHelper.SaveDocumentToStreamAsXml(_tmd, msXml);
						msXml.Seek(0, SeekOrigin.Begin);

						// write out the compression type
						fileStream.Write(Constants.CompressedFileHeader, 0, Constants.CompressedFileHeader.Length);
						CompressHelper.Compress(msXml, fileStream);
					}
					// Passing false writes a copy without changing the current file name or saved
					// flag.
					if (SetFileName)
					{
						_ThreatModelFilename = Filename;
						_ThreatModelSaved = true;
					}
				}
			}
			catch (Exception)
			{
				// Any exception while opening, writing or compressing is reported only as false.
				returnValue = false;
			}		   
            return returnValue;
        }

        public bool LoadThreatModel(string Filename)
        {
            if (Filename == null)
                Filename = _ThreatModelFilename;
            // A missing file returns false and leaves the document untouched.
            if (System.IO.File.Exists(Filename))
            {
                using (System.IO.FileStream fileStream = new System.IO.FileStream(Filename, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    ThreatModelDocument previous = _tmd;
                    bool compressed = false;
                    // A file shorter than the header cannot be compressed, so it is parsed as XML
                    // from its first byte.
                    if (fileStream.Length >= Constants.CompressedFileHeader.Length)
                    {
                        byte[] header = new byte[Constants.CompressedFileHeader.Length];
                        fileStream.Read(header, 0, Constants.CompressedFileHeader.Length);
                        // Starts as compressed, and any byte that differs from the header turns it
                        // back to plain.
                        compressed = true;
                        for (int i = 0; i < Constants.CompressedFileHeader.Length; i++)
                        {
                            if (Constants.CompressedFileHeader[i] != header[i])
                                compressed = false;
                        }
                        if (compressed)
                        {
                            MemoryStream ms = new System.IO.MemoryStream();
                            CompressHelper.Decompress(fileStream, ms);
                            ms.Flush();
                            // The decompressed stream is rewound so that parsing starts at its
                            // first byte.
                            ms.Seek(0, SeekOrigin.Begin);
                            _tmd = TMDocumentHelper.LoadDocumentFromStreamAsXml(ms);
                        }
                        else
                        {
                            // Rewinds past the header bytes already read, because in a plain file
                            // they belong to the XML.
                            fileStream.Seek(0, SeekOrigin.Begin);
                            _tmd = TMDocumentHelper.LoadDocumentFromStreamAsXml(fileStream);
                        }
                    }
                    else
                    {
                        _tmd = TMDocumentHelper.LoadDocumentFromStreamAsXml(fileStream);
                    }
                    
                    // The file name and saved flag are set only after a successful parse.
					if (_tmd != null)
					{
						_ThreatModelFilename = Filename;
						_ThreatModelSaved = true;
						// A loaded document without products and users gets no handler, and the
						// change flag keeps its old value.
						if (_tmd.ProductsAndUsers != null)
						{
							_ProductsAndUsersChanged = false;
							_tmd.ProductsAndUsers.ObjectChanged += new ObjectChangedEventHandler(ProductsAndUsers_ObjectChanged);
						}
						return true;
					}
					else
					{
						// When parsing yields null, the previous document comes back, and the file
						// name and flags are left unchanged.
						_tmd = previous;
						return false;
					}
                }
            }
            else
                return false;
        }


        public bool SaveThreatModelAsHtml(TMDocumentData.TMSaveStruct SaveInfo)
        {
            // Passes this object rather than the raw document, so the helper works with this
            // instance rather than only the document.
            return TMDocumentHelper.SaveThreatModelAsHtml(this,
                SaveInfo.Directory,
                SaveInfo.HtmlFile,
                SaveInfo.XsltFile);
        }

        public bool SaveThreatModelAsMht(TMDocumentData.TMSaveStruct SaveInfo)
        {
            return TMDocumentHelper.SaveThreatModelAsMht(this, SaveInfo.Directory, SaveInfo.HtmlFile, SaveInfo.XsltFile);
        }


        private void ProductsAndUsers_ObjectChanged(object sender, ObjectChangeEventArgs e)
        {
            _ProductsAndUsersChanged = true;
            // A change made in offline mode sets both flags, while in online mode only the general
            // flag is set.
            if (!Config.ObjectsConfig.OnlineMode)
                _OfflineProductsAndUsersChanged = true;
        }
    }
}
