namespace NGHelp
{
    /// <summary>
    /// The screen a tab shows, which picks the help topic. Main is a tab's own screen, before any
    /// dialog sets another.
    /// </summary>
    public enum HelpScreenState
    {
        Main,
        DataEditingFormattingReport,
        DataEditingMacroPDFReport,
        DataEditingSubstitutionReport,
        DataEditingTruncateReport,
        DataEditingValidationReport,
        FindScannerBeginUpdate,
        FindScannerFindScanner,
        FindScannerFindScannerSPCI,
        FindScannerGetParametersSPCI,
        ModifyDataActionType,
        Preferences,
        PrintPreview,
        ReportPrint,
        ReportPrintConfigurationReport,
        ViewUpdatesAvailable
    }
}
