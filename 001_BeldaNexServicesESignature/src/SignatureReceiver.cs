using System;
using System.IO;
using BeldaNex.Patterns.Command;

namespace BeldaNex.Services.ESignature
{
    /// <summary>
    /// Run before an edited document closes: asks for the signature result and records it on the
    /// job, whose name is the document's file name without extension.
    /// </summary>
    public class SignatureReceiver : IParameterizedCommand
    {
        private JobStateList sList = null;

        public SignatureReceiver(ref JobStateList jobStates)
        {
            sList = jobStates;
        }

        public void Execute(params object[] parameters)
        {
            string path = (string)parameters[1];

            using (FormSign frmSign = new FormSign(path))
            {
                ESignRequestResult result = frmSign.ShowDialog(true);
                if (result.Signature != SignatureResult.None)
                {
                    sList.UpdateSignature(Path.GetFileNameWithoutExtension(path), result);
                    sList.Save();
                }
            }
        }

        public void Undo()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
