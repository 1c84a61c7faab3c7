/*
 * Holds a shared table of display labels, one row per kind of tree item, each row a two-element
 * array pairing a singular form at index 0 with a plural form at index 1.
 */
using System;

namespace ThreatModeling
{
    public struct NodeLabel
    {
        /// <summary>
        /// Rows carry no key, so a label is found by row position or by scanning; inserting or
        /// reordering rows changes what an existing position returns. The field is static and
        /// writable, so any change is seen everywhere.
        /// </summary>
        public static String[][] Labels = {
			new String[2] {"Threat Model","Threat Models"},
			new String[2] {"List","Lists"},
            new String[2] {"Entry Point", "Entry Points"},
            new String[2] {"External Dependency", "ExternalDependencies"},
            new String[2] {"External Dependency", "ExternalDependencies"},
            new String[2] {"External Security Note", "ExternalSecurityNotes"},
            new String[2] {"Internal Security Note", "InternalSecurityNotes"},
            new String[2] {"Implementation Assumption", "Implementation Assumptions"},
            new String[2] {"Investigation", "Investigations"},
            new String[2] {"Protected Resource", "Protected Resources"},
            new String[2] {"Threat", "Threats"},
            new String[2] {"Trust Level", "Trust Levels"},
            new String[2] {"Use Scenario", "UseScenarios"},
            new String[2] {"Vulnerability", "Vulnerabilities"},
            new String[2] {"Data Flow Diagram", "Data Flow Diagrams"},
            new String[2] {"Threat Tree", "ThreatTrees"},
            new String[2] {"Threat Tree Node And", "ThreatTreeNodes"},
            new String[2] {"Threat Tree Node Condition", "ThreatTreeNodes"},
            new String[2] {"Threat Tree Node Mitigated Condition", "ThreatTreeNodes"},
            new String[2] {"Database", "Databases"},
            new String[2] {"Product", "Products"},
            new String[2] {"Feature", "Features"},
            new String[2] {"GlobalAdminRole", "GlobalAdminRole"}
        };
    }
}
