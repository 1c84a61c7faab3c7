namespace TMGui.StatusForms
{
	// TMDocumentHelper imports this namespace; none of its forms is used.
}
