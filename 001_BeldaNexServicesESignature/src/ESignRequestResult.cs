/*
 * Carries the outcome of one sign dialog. The parameterless constructor yields None, Approved and
 * blank strings, which FormSign returns when its dialog does not end with OK. The full constructor
 * is used otherwise, and RejectionComments and SaveRemote may be filled in after it.
 */
namespace BeldaNex.Services.ESignature
{
    public class ESignRequestResult
    {
        public SignatureResult Signature = SignatureResult.None;
        public ApprovalType Approval = ApprovalType.Approved;
        public string RejectionComments = "";
        public bool SaveRemote = false;
        public string Filepath = "";
        public string UserId = "";

        public ESignRequestResult() { }

        public ESignRequestResult(string filepath, string userId, SignatureResult signature, ApprovalType approval, string rejectionComments, bool saveRemote)
        {
            RejectionComments = rejectionComments;
            SaveRemote = saveRemote;
            Signature = signature;
            Approval = approval;
            Filepath = filepath;
            UserId = userId;
        }
    }
}
