#pragma warning disable 1591

namespace AxVisOcx {
    using System.Windows.Forms;

    /// <summary>
    ///Represents the method that handles the QueryCancelSelectionDelete event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_QueryCancelSelectionDeleteEvent that contains the event data.</param>
    public delegate bool EVisOcx_QueryCancelSelectionDeleteEventHandler(object sender, EVisOcx_QueryCancelSelectionDeleteEvent e);
    /// <summary>
    ///Represents the method that handles the QueryCancelStyleDelete event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_QueryCancelStyleDeleteEvent that contains the event data.</param>
    public delegate bool EVisOcx_QueryCancelStyleDeleteEventHandler(object sender, EVisOcx_QueryCancelStyleDeleteEvent e);
    /// <summary>
    ///Represents the method that handles the QueryCancelUngroup event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_QueryCancelUngroupEvent that contains the event data.</param>
    public delegate bool EVisOcx_QueryCancelUngroupEventHandler(object sender, EVisOcx_QueryCancelUngroupEvent e);
    /// <summary>
    ///Represents the method that handles the QueryCancelWindowClose event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_QueryCancelWindowCloseEvent that contains the event data.</param>
    public delegate bool EVisOcx_QueryCancelWindowCloseEventHandler(object sender, EVisOcx_QueryCancelWindowCloseEvent e);
    /// <summary>
    ///Represents the method that handles the RunModeEntered event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_RunModeEnteredEvent that contains the event data.</param>
    public delegate void EVisOcx_RunModeEnteredEventHandler(object sender, EVisOcx_RunModeEnteredEvent e);
    /// <summary>
    ///Represents the method that handles the SelectionChanged event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_SelectionChangedEvent that contains the event data.</param>
    public delegate void EVisOcx_SelectionChangedEventHandler(object sender, EVisOcx_SelectionChangedEvent e);
    /// <summary>
    ///Represents the method that handles the SelectionDeleteCanceled event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_SelectionDeleteCanceledEvent that contains the event data.</param>
    public delegate void EVisOcx_SelectionDeleteCanceledEventHandler(object sender, EVisOcx_SelectionDeleteCanceledEvent e);
    /// <summary>
    ///Represents the method that handles the ShapeAdded event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_ShapeAddedEvent that contains the event data.</param>
    public delegate void EVisOcx_ShapeAddedEventHandler(object sender, EVisOcx_ShapeAddedEvent e);
    /// <summary>
    ///Represents the method that handles the ShapeExitedTextEdit event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_ShapeExitedTextEditEvent that contains the event data.</param>
    public delegate void EVisOcx_ShapeExitedTextEditEventHandler(object sender, EVisOcx_ShapeExitedTextEditEvent e);
    /// <summary>
    ///Represents the method that handles the ShapeParentChanged event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_ShapeParentChangedEvent that contains the event data.</param>
    public delegate void EVisOcx_ShapeParentChangedEventHandler(object sender, EVisOcx_ShapeParentChangedEvent e);
    /// <summary>
    ///Represents the method that handles the StyleAdded event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_StyleAddedEvent that contains the event data.</param>
    public delegate void EVisOcx_StyleAddedEventHandler(object sender, EVisOcx_StyleAddedEvent e);
    /// <summary>
    ///Represents the method that handles the StyleChanged event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_StyleChangedEvent that contains the event data.</param>
    public delegate void EVisOcx_StyleChangedEventHandler(object sender, EVisOcx_StyleChangedEvent e);
    /// <summary>
    ///Represents the method that handles the StyleDeleteCanceled event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_StyleDeleteCanceledEvent that contains the event data.</param>
    public delegate void EVisOcx_StyleDeleteCanceledEventHandler(object sender, EVisOcx_StyleDeleteCanceledEvent e);
    /// <summary>
    ///Represents the method that handles the UngroupCanceled event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_UngroupCanceledEvent that contains the event data.</param>
    public delegate void EVisOcx_UngroupCanceledEventHandler(object sender, EVisOcx_UngroupCanceledEvent e);
    /// <summary>
    ///Represents the method that handles the ViewChanged event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_ViewChangedEvent that contains the event data.</param>
    public delegate void EVisOcx_ViewChangedEventHandler(object sender, EVisOcx_ViewChangedEvent e);
    /// <summary>
    ///Represents the method that handles the WindowActivated event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_WindowActivatedEvent that contains the event data.</param>
    public delegate void EVisOcx_WindowActivatedEventHandler(object sender, EVisOcx_WindowActivatedEvent e);
    /// <summary>
    ///Represents the method that handles the WindowChanged event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_WindowChangedEvent that contains the event data.</param>
    public delegate void EVisOcx_WindowChangedEventHandler(object sender, EVisOcx_WindowChangedEvent e);
    /// <summary>
    ///Represents the method that handles the WindowCloseCanceled event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_WindowCloseCanceledEvent that contains the event data.</param>
    public delegate void EVisOcx_WindowCloseCanceledEventHandler(object sender, EVisOcx_WindowCloseCanceledEvent e);
    /// <summary>
    ///Represents the method that handles the WindowTurnedToPage event.
    ///</summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A EVisOcx_WindowTurnedToPageEvent that contains the event data.</param>
    public delegate void EVisOcx_WindowTurnedToPageEventHandler(object sender, EVisOcx_WindowTurnedToPageEvent e);
}
