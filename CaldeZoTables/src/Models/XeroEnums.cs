namespace CaldeZo.Models
{
    // The cache tables store these as int columns and cast them back without a range check; their
    // numbers are the sync code's, which names none of them here.
    public enum EnumXeroStatus { }

    public enum EnumXeroContactPhoneNumberType { }

    public enum EnumXeroGLAccountType { }

    public enum EnumXeroGLAccountStatus { }

    public enum EnumXeroGLBankAccountType { }

    public enum EnumXeroGLAccountClass { }

    public enum EnumXeroGLSystemAccountType { }

    public enum EnumXeroCacheTable { }

    public enum EnumXeroCacheTableAutoSyncTimeIntervalModel { }

    /// <summary>
    /// Which statement XeroTableSyncLogsTable builds its parameters for.
    /// </summary>
    public enum EnumXeroTableSyncLogsTableOperation
    {
        SaveNewRecord,
        UpdateExistingRecord,
        UpdateLastSyncInfo,
        UpdateAutoSyncInfo
    }
}
