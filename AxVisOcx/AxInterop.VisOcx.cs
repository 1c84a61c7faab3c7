/*
 * Defines the argument classes for control events and the handler delegate types that carry them.
 * Each class stores its constructor parameters in public fields of the same names, unchecked. The
 * classes differ only in what they hold: key or mouse input with a cancel flag, a keystroke
 * message, or one window, selection, shape, page, master, style or document. A handler takes a
 * sender and one of these objects. Most delegates return void, but the keystroke-message delegate
 * and the query-cancel delegates return bool.
 */
namespace AxVisOcx
{
	/// <summary>
	/// Holds one key release. It has the same three fields, in the same constructor order, as the
	/// key-down class below, so handler code for the two can read them alike.
	/// </summary>
	public class EVisOcx_KeyUpEvent
	{
		public int keyCode;
		public int keyButtonState;
		/// <summary>
		/// Public and writable, so a handler can flip it. Because the event object is a class,
		/// anyone holding the same instance sees the new value after the handler returns. It starts
		/// as the value given to the constructor.
		/// </summary>
		public bool cancelDefault;
		/// <summary>
		/// Both leading parameters are int, so a call with key code and button state swapped still
		/// compiles and is stored without any sign of the mix-up.
		/// </summary>
		public EVisOcx_KeyUpEvent(int keyCode, int keyButtonState, bool cancelDefault)
		{
			this.keyCode = keyCode;
			this.keyButtonState = keyButtonState;
			this.cancelDefault = cancelDefault;
		}
	}

	public class EVisOcx_KeyPressEvent
	{
		/// <summary>
		/// Kept as an int rather than a char and stored with no range check, so any int, negative
		/// or past the character range, reaches the handler unchanged.
		/// </summary>
		public int keyAscii;
		public bool cancelDefault;
		/// <summary>
		/// Unlike the key-up and key-down classes, this one has no key code or button state, only
		/// the single key value and the cancel flag.
		/// </summary>
		public EVisOcx_KeyPressEvent(int keyAscii, bool cancelDefault)
		{
			this.keyAscii = keyAscii;
			this.cancelDefault = cancelDefault;
		}
	}

	/// <summary>
	/// Same fields as the key-up class, but a separate type, so a handler typed for one of the two
	/// cannot be attached to the other.
	/// </summary>
	public class EVisOcx_KeyDownEvent
	{
		public int keyCode;
		public int keyButtonState;
		public bool cancelDefault;
		public EVisOcx_KeyDownEvent(int keyCode, int keyButtonState, bool cancelDefault)
		{
			this.keyCode = keyCode;
			this.keyButtonState = keyButtonState;
			this.cancelDefault = cancelDefault;
		}
	}

	public class EVisOcx_MouseUpEvent
	{
		/// <summary>
		/// The button and the key/button state are separate ints and neither is checked or combined
		/// here. Whatever the caller passes is what the handler reads.
		/// </summary>
		public int button;
		public int keyButtonState;
		/// <summary>
		/// Coordinates are doubles, not ints, and are stored as given, so fractional values and
		/// also NaN or infinity pass through untouched.
		/// </summary>
		public double x;
		public double y;
		public bool cancelDefault;
		/// <summary>
		/// Parameter order is button, state, x, y, cancel. The move and down classes use the same
		/// order, so a call site can move between the three by changing only the type name.
		/// </summary>
		public EVisOcx_MouseUpEvent(int button, int keyButtonState, double x, double y, bool cancelDefault)
		{
			this.button = button;
			this.keyButtonState = keyButtonState;
			this.x = x;
			this.y = y;
			this.cancelDefault = cancelDefault;
		}
	}

	public class EVisOcx_MouseMoveEvent
	{
		public int button;
		public int keyButtonState;
		public double x;
		public double y;
		public bool cancelDefault;
		/// <summary>
		/// Same layout as the mouse-up class. Nothing here limits how often instances are made, so
		/// each move reported yields its own object.
		/// </summary>
		public EVisOcx_MouseMoveEvent(int button, int keyButtonState, double x, double y, bool cancelDefault)
		{
			this.button = button;
			this.keyButtonState = keyButtonState;
			this.x = x;
			this.y = y;
			this.cancelDefault = cancelDefault;
		}
	}

	public class EVisOcx_MouseDownEvent
	{
		public int button;
		public int keyButtonState;
		public double x;
		public double y;
		public bool cancelDefault;
		/// <summary>
		/// Same layout and order as the other two mouse classes. Only the type tells a press apart
		/// from a release or a move.
		/// </summary>
		public EVisOcx_MouseDownEvent(int button, int keyButtonState, double x, double y, bool cancelDefault)
		{
			this.button = button;
			this.keyButtonState = keyButtonState;
			this.x = x;
			this.y = y;
			this.cancelDefault = cancelDefault;
		}
	}

	public class EVisOcx_OnKeystrokeMessageForAddonEvent
	{
		/// <summary>
		/// Stored as passed. Its delegate below is the one outside the query-cancel group that
		/// returns bool.
		/// </summary>
		public Pelnotor.MSGWrap mSG;
		public EVisOcx_OnKeystrokeMessageForAddonEvent(Pelnotor.MSGWrap mSG)
		{
			this.mSG = mSG;
		}
	}

	/// <summary>
	/// Carries one window and no cancel flag. Only the class name tells this event apart from the
	/// other window events below, which have the same single field.
	/// </summary>
	public class EVisOcx_WindowCloseCanceledEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_WindowCloseCanceledEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	/// <summary>
	/// Holds the window only, with no writable flag like cancelDefault. A handler can still
	/// reassign the public window field, since nothing here is read-only.
	/// </summary>
	public class EVisOcx_QueryCancelWindowCloseEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_QueryCancelWindowCloseEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	public class EVisOcx_ViewChangedEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_ViewChangedEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	public class EVisOcx_WindowChangedEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_WindowChangedEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	/// <summary>
	/// This class and the next form a before/after pair around a page turn. Both hold the same
	/// type, so a handler can share code between them.
	/// </summary>
	public class EVisOcx_WindowTurnedToPageEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_WindowTurnedToPageEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	public class EVisOcx_BeforeWindowPageTurnEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_BeforeWindowPageTurnEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	/// <summary>
	/// Holds a window, while the selection-delete classes further down hold a selection. Handlers
	/// for the two kinds of delete therefore get different objects.
	/// </summary>
	public class EVisOcx_BeforeWindowSelDeleteEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_BeforeWindowSelDeleteEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	public class EVisOcx_WindowActivatedEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_WindowActivatedEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	public class EVisOcx_BeforeWindowClosedEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_BeforeWindowClosedEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	public class EVisOcx_SelectionChangedEvent
	{
		public Pelnotor.Window window;
		public EVisOcx_SelectionChangedEvent(Pelnotor.Window window)
		{
			this.window = window;
		}
	}

	/// <summary>
	/// Selection events keep the Pelnotor.Selection reference as given. A null selection is stored
	/// without a check, and so is every other object reference in these classes.
	/// </summary>
	public class EVisOcx_ConvertToGroupCanceledEvent
	{
		public Pelnotor.Selection selection;
		public EVisOcx_ConvertToGroupCanceledEvent(Pelnotor.Selection selection)
		{
			this.selection = selection;
		}
	}

	/// <summary>
	/// The query-cancel and canceled classes for convert-to-group hold the same selection type.
	/// Code that tracks a selection across the query and the cancel can compare the two fields
	/// directly.
	/// </summary>
	public class EVisOcx_QueryCancelConvertToGroupEvent
	{
		public Pelnotor.Selection selection;
		public EVisOcx_QueryCancelConvertToGroupEvent(Pelnotor.Selection selection)
		{
			this.selection = selection;
		}
	}

	public class EVisOcx_UngroupCanceledEvent
	{
		public Pelnotor.Selection selection;
		public EVisOcx_UngroupCanceledEvent(Pelnotor.Selection selection)
		{
			this.selection = selection;
		}
	}

	public class EVisOcx_QueryCancelUngroupEvent
	{
		public Pelnotor.Selection selection;
		public EVisOcx_QueryCancelUngroupEvent(Pelnotor.Selection selection)
		{
			this.selection = selection;
		}
	}

	public class EVisOcx_SelectionDeleteCanceledEvent
	{
		public Pelnotor.Selection selection;
		public EVisOcx_SelectionDeleteCanceledEvent(Pelnotor.Selection selection)
		{
			this.selection = selection;
		}
	}

	public class EVisOcx_QueryCancelSelectionDeleteEvent
	{
		public Pelnotor.Selection selection;
		public EVisOcx_QueryCancelSelectionDeleteEvent(Pelnotor.Selection selection)
		{
			this.selection = selection;
		}
	}

	/// <summary>
	/// Each shape event holds one shape reference and nothing about the text or the parent.
	/// Anything more must be read from the shape itself.
	/// </summary>
	public class EVisOcx_ShapeExitedTextEditEvent
	{
		public Pelnotor.Shape shape;
		public EVisOcx_ShapeExitedTextEditEvent(Pelnotor.Shape shape)
		{
			this.shape = shape;
		}
	}

	public class EVisOcx_BeforeShapeTextEditEvent
	{
		public Pelnotor.Shape shape;
		public EVisOcx_BeforeShapeTextEditEvent(Pelnotor.Shape shape)
		{
			this.shape = shape;
		}
	}

	public class EVisOcx_ShapeParentChangedEvent
	{
		public Pelnotor.Shape shape;
		public EVisOcx_ShapeParentChangedEvent(Pelnotor.Shape shape)
		{
			this.shape = shape;
		}
	}

	/// <summary>
	/// Page delete has a query-cancel class and a canceled class here, plus a before-delete class
	/// further down, all holding one page.
	/// </summary>
	public class EVisOcx_PageDeleteCanceledEvent
	{
		public Pelnotor.Page page;
		public EVisOcx_PageDeleteCanceledEvent(Pelnotor.Page page)
		{
			this.page = page;
		}
	}

	public class EVisOcx_QueryCancelPageDeleteEvent
	{
		public Pelnotor.Page page;
		public EVisOcx_QueryCancelPageDeleteEvent(Pelnotor.Page page)
		{
			this.page = page;
		}
	}

	public class EVisOcx_MasterDeleteCanceledEvent
	{
		public Pelnotor.Master master;
		public EVisOcx_MasterDeleteCanceledEvent(Pelnotor.Master master)
		{
			this.master = master;
		}
	}

	public class EVisOcx_QueryCancelMasterDeleteEvent
	{
		public Pelnotor.Master master;
		public EVisOcx_QueryCancelMasterDeleteEvent(Pelnotor.Master master)
		{
			this.master = master;
		}
	}

	public class EVisOcx_StyleDeleteCanceledEvent
	{
		public Pelnotor.Style style;
		public EVisOcx_StyleDeleteCanceledEvent(Pelnotor.Style style)
		{
			this.style = style;
		}
	}

	public class EVisOcx_QueryCancelStyleDeleteEvent
	{
		public Pelnotor.Style style;
		public EVisOcx_QueryCancelStyleDeleteEvent(Pelnotor.Style style)
		{
			this.style = style;
		}
	}

	/// <summary>
	/// Document events each carry a single document field named doc. The field name differs from
	/// the other classes, which name the field after its type.
	/// </summary>
	public class EVisOcx_DocumentCloseCanceledEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_DocumentCloseCanceledEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_QueryCancelDocumentCloseEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_QueryCancelDocumentCloseEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_BeforeDocumentSaveAsEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_BeforeDocumentSaveAsEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_BeforeDocumentSaveEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_BeforeDocumentSaveEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_DesignModeEnteredEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_DesignModeEnteredEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_RunModeEnteredEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_RunModeEnteredEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	/// <summary>
	/// Same single-selection layout as the query-cancel and canceled delete classes above, so one
	/// helper taking a selection can serve all three handlers.
	/// </summary>
	public class EVisOcx_BeforeSelectionDeleteEvent
	{
		public Pelnotor.Selection selection;
		public EVisOcx_BeforeSelectionDeleteEvent(Pelnotor.Selection selection)
		{
			this.selection = selection;
		}
	}

	/// <summary>
	/// Shape added is the only shape event without a before or canceled partner among these
	/// classes.
	/// </summary>
	public class EVisOcx_ShapeAddedEvent
	{
		public Pelnotor.Shape shape;
		public EVisOcx_ShapeAddedEvent(Pelnotor.Shape shape)
		{
			this.shape = shape;
		}
	}

	public class EVisOcx_BeforePageDeleteEvent
	{
		public Pelnotor.Page page;
		public EVisOcx_BeforePageDeleteEvent(Pelnotor.Page page)
		{
			this.page = page;
		}
	}

	/// <summary>
	/// The page added, changed and before-delete classes share the same single page field.
	/// </summary>
	public class EVisOcx_PageChangedEvent
	{
		public Pelnotor.Page page;
		public EVisOcx_PageChangedEvent(Pelnotor.Page page)
		{
			this.page = page;
		}
	}

	public class EVisOcx_PageAddedEvent
	{
		public Pelnotor.Page page;
		public EVisOcx_PageAddedEvent(Pelnotor.Page page)
		{
			this.page = page;
		}
	}

	public class EVisOcx_BeforeMasterDeleteEvent
	{
		public Pelnotor.Master master;
		public EVisOcx_BeforeMasterDeleteEvent(Pelnotor.Master master)
		{
			this.master = master;
		}
	}

	/// <summary>
	/// Master added, changed and before-delete classes have the same shape as the page ones, with a
	/// master in place of the page.
	/// </summary>
	public class EVisOcx_MasterChangedEvent
	{
		public Pelnotor.Master master;
		public EVisOcx_MasterChangedEvent(Pelnotor.Master master)
		{
			this.master = master;
		}
	}

	public class EVisOcx_MasterAddedEvent
	{
		public Pelnotor.Master master;
		public EVisOcx_MasterAddedEvent(Pelnotor.Master master)
		{
			this.master = master;
		}
	}

	public class EVisOcx_BeforeStyleDeleteEvent
	{
		public Pelnotor.Style style;
		public EVisOcx_BeforeStyleDeleteEvent(Pelnotor.Style style)
		{
			this.style = style;
		}
	}

	/// <summary>
	/// The style classes follow the same pattern, each holding only the style.
	/// </summary>
	public class EVisOcx_StyleChangedEvent
	{
		public Pelnotor.Style style;
		public EVisOcx_StyleChangedEvent(Pelnotor.Style style)
		{
			this.style = style;
		}
	}

	public class EVisOcx_StyleAddedEvent
	{
		public Pelnotor.Style style;
		public EVisOcx_StyleAddedEvent(Pelnotor.Style style)
		{
			this.style = style;
		}
	}

	/// <summary>
	/// The document close, save, create and open classes all wrap one document and are told apart
	/// only by type name.
	/// </summary>
	public class EVisOcx_BeforeDocumentCloseEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_BeforeDocumentCloseEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_DocumentChangedEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_DocumentChangedEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_DocumentSavedAsEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_DocumentSavedAsEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_DocumentSavedEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_DocumentSavedEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_DocumentCreatedEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_DocumentCreatedEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	public class EVisOcx_DocumentOpenedEvent
	{
		public Pelnotor.Document doc;
		public EVisOcx_DocumentOpenedEvent(Pelnotor.Document doc)
		{
			this.doc = doc;
		}
	}

	/// <summary>
	/// Every handler takes the sender as object, so a handler must cast it before using any member,
	/// and the cast fails at run time if the sender has another type.
	/// </summary>
	public delegate void EVisOcx_BeforeDocumentCloseEventHandler(object sender, AxVisOcx.EVisOcx_BeforeDocumentCloseEvent e);

	public delegate void EVisOcx_BeforeDocumentSaveAsEventHandler(object sender, AxVisOcx.EVisOcx_BeforeDocumentSaveAsEvent e);

	public delegate void EVisOcx_BeforeDocumentSaveEventHandler(object sender, AxVisOcx.EVisOcx_BeforeDocumentSaveEvent e);

	public delegate void EVisOcx_BeforeMasterDeleteEventHandler(object sender, AxVisOcx.EVisOcx_BeforeMasterDeleteEvent e);

	public delegate void EVisOcx_BeforePageDeleteEventHandler(object sender, AxVisOcx.EVisOcx_BeforePageDeleteEvent e);

	public delegate void EVisOcx_BeforeSelectionDeleteEventHandler(object sender, AxVisOcx.EVisOcx_BeforeSelectionDeleteEvent e);

	public delegate void EVisOcx_BeforeShapeTextEditEventHandler(object sender, AxVisOcx.EVisOcx_BeforeShapeTextEditEvent e);

	public delegate void EVisOcx_BeforeStyleDeleteEventHandler(object sender, AxVisOcx.EVisOcx_BeforeStyleDeleteEvent e);

	/// <summary>
	/// A void handler can report back only by changing fields of the event object, and these window
	/// classes have no flag field to change.
	/// </summary>
	public delegate void EVisOcx_BeforeWindowClosedEventHandler(object sender, AxVisOcx.EVisOcx_BeforeWindowClosedEvent e);

	public delegate void EVisOcx_BeforeWindowPageTurnEventHandler(object sender, AxVisOcx.EVisOcx_BeforeWindowPageTurnEvent e);

	public delegate void EVisOcx_BeforeWindowSelDeleteEventHandler(object sender, AxVisOcx.EVisOcx_BeforeWindowSelDeleteEvent e);

	public delegate void EVisOcx_ConvertToGroupCanceledEventHandler(object sender, AxVisOcx.EVisOcx_ConvertToGroupCanceledEvent e);

	public delegate void EVisOcx_DesignModeEnteredEventHandler(object sender, AxVisOcx.EVisOcx_DesignModeEnteredEvent e);

	public delegate void EVisOcx_DocumentChangedEventHandler(object sender, AxVisOcx.EVisOcx_DocumentChangedEvent e);

	public delegate void EVisOcx_DocumentCloseCanceledEventHandler(object sender, AxVisOcx.EVisOcx_DocumentCloseCanceledEvent e);

	public delegate void EVisOcx_DocumentCreatedEventHandler(object sender, AxVisOcx.EVisOcx_DocumentCreatedEvent e);

	public delegate void EVisOcx_DocumentOpenedEventHandler(object sender, AxVisOcx.EVisOcx_DocumentOpenedEvent e);

	public delegate void EVisOcx_DocumentSavedAsEventHandler(object sender, AxVisOcx.EVisOcx_DocumentSavedAsEvent e);

	public delegate void EVisOcx_DocumentSavedEventHandler(object sender, AxVisOcx.EVisOcx_DocumentSavedEvent e);

	/// <summary>
	/// Key and mouse handlers return void. A cancel request can only travel back through the
	/// cancelDefault field on the shared event object.
	/// </summary>
	public delegate void EVisOcx_KeyDownEventHandler(object sender, AxVisOcx.EVisOcx_KeyDownEvent e);

	public delegate void EVisOcx_KeyPressEventHandler(object sender, AxVisOcx.EVisOcx_KeyPressEvent e);

	public delegate void EVisOcx_KeyUpEventHandler(object sender, AxVisOcx.EVisOcx_KeyUpEvent e);

	public delegate void EVisOcx_MasterAddedEventHandler(object sender, AxVisOcx.EVisOcx_MasterAddedEvent e);

	public delegate void EVisOcx_MasterChangedEventHandler(object sender, AxVisOcx.EVisOcx_MasterChangedEvent e);

	public delegate void EVisOcx_MasterDeleteCanceledEventHandler(object sender, AxVisOcx.EVisOcx_MasterDeleteCanceledEvent e);

	public delegate void EVisOcx_MouseDownEventHandler(object sender, AxVisOcx.EVisOcx_MouseDownEvent e);

	public delegate void EVisOcx_MouseMoveEventHandler(object sender, AxVisOcx.EVisOcx_MouseMoveEvent e);

	public delegate void EVisOcx_MouseUpEventHandler(object sender, AxVisOcx.EVisOcx_MouseUpEvent e);

	/// <summary>
	/// Returns bool. When several handlers are attached to one multicast delegate, invoking it
	/// returns only the last handler's result, and the earlier results are dropped.
	/// </summary>
	public delegate bool EVisOcx_OnKeystrokeMessageForAddonEventHandler(object sender, AxVisOcx.EVisOcx_OnKeystrokeMessageForAddonEvent e);

	public delegate void EVisOcx_PageAddedEventHandler(object sender, AxVisOcx.EVisOcx_PageAddedEvent e);

	public delegate void EVisOcx_PageChangedEventHandler(object sender, AxVisOcx.EVisOcx_PageChangedEvent e);

	public delegate void EVisOcx_PageDeleteCanceledEventHandler(object sender, AxVisOcx.EVisOcx_PageDeleteCanceledEvent e);

	/// <summary>
	/// The query-cancel handlers return bool, so the same rule holds: with several attached, only
	/// the last one's answer reaches the invoker.
	/// </summary>
	public delegate bool EVisOcx_QueryCancelConvertToGroupEventHandler(object sender, AxVisOcx.EVisOcx_QueryCancelConvertToGroupEvent e);

	public delegate bool EVisOcx_QueryCancelDocumentCloseEventHandler(object sender, AxVisOcx.EVisOcx_QueryCancelDocumentCloseEvent e);

	public delegate bool EVisOcx_QueryCancelMasterDeleteEventHandler(object sender, AxVisOcx.EVisOcx_QueryCancelMasterDeleteEvent e);

	/// <summary>
	/// Last of the bool-returning delegates. Its event class carries just the page, so the answer
	/// travels back only through the return value, not through a field.
	/// </summary>
	public delegate bool EVisOcx_QueryCancelPageDeleteEventHandler(object sender, AxVisOcx.EVisOcx_QueryCancelPageDeleteEvent e);
}
