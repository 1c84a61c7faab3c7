using System;
using System.Xml.Serialization;

using ThreatModeling.Info;

namespace ThreatModeling
{
	/// <summary>
	/// Root of a threat model file: the model, the products and users known when it was saved,
	/// the program's configuration for it and the file-format version.
	/// </summary>
	public class ThreatModelDocument
	{
		protected ThreatModel					_ThreatModel = null;
		protected ProductsAndUsers				_ProductsAndUsers = null;
		protected IThreatModelConfig			_Configuration = null;
		protected ThreatModelDocumentVersion	_DocumentVersion = null;
		protected bool							_IsTemplate = false;
		protected string						_TemplateName = "";

		public ThreatModelDocument()
		{
		}

		public ThreatModel ThreatModel
		{
			get { return _ThreatModel; }
			set { _ThreatModel = value; }
		}

		public ProductsAndUsers ProductsAndUsers
		{
			get { return _ProductsAndUsers; }
			set { _ProductsAndUsers = value; }
		}

		public ThreatModelDocumentVersion DocumentVersion
		{
			get { return _DocumentVersion; }
			set { _DocumentVersion = value; }
		}

		public IThreatModelConfig Configuration
		{
			get { return _Configuration; }
			set { _Configuration = value; }
		}

		public bool IsTemplate
		{
			get { return _IsTemplate; }
			set { _IsTemplate = value; }
		}

		public string TemplateName
		{
			get { return _TemplateName; }
			set { _TemplateName = value; }
		}
	}

	/// <summary>
	/// Version of the file format a document was written with; new documents get the version of
	/// this object model.
	/// </summary>
	public class ThreatModelDocumentVersion
	{
		public static int ObjectModelVersionMajor = 1;
		public static int ObjectModelVersionMinor = 0;

		protected int _DocumentVersionMajor = 0;
		protected int _DocumentVersionMinor = 0;

		public ThreatModelDocumentVersion()
		{
		}

		public int DocumentVersionMajor
		{
			get { return _DocumentVersionMajor; }
			set { _DocumentVersionMajor = value; }
		}

		public int DocumentVersionMinor
		{
			get { return _DocumentVersionMinor; }
			set { _DocumentVersionMinor = value; }
		}
	}
}
