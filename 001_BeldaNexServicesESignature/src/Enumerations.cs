/*
 * Enumerations shared across the signing flow.
 */
namespace BeldaNex.Services.ESignature
{
    public enum TextApplication
    {  
        Html,
        Word,
        Other
    }

    /// <summary>
    /// DocumentCleanup reads this from settings: end appends the signature to the document, and
    /// bookmark writes it into the ESignature1 or ESignature2 bookmark.
    /// </summary>
    public enum SignatureLocations
    {
        end,
        bookmark
    }

    public enum IntervalTypes
    {
        daily,
        interval
    }

    public enum SignatureResult
    {
        None,
        Skipped,
        Rejected,
        Signed
    }

    public enum ApprovalType
    {
        Approved,
        ApprovedRevisions,
        ApprovedReservations,
        ApprovedCorrections
    }
}
