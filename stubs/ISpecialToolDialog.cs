// Stand-in for the host program's plug-in contract: the parameter-setting host opens a special
// tool dialog through this interface. The host itself is not part of this project.
using System.Collections.Generic;

namespace ISpecialToolDialog {
    /// <summary>
    /// Special tool dialog as the host calls it
    /// </summary>
    public interface ISpecialToolDialog {
        /// <summary>
        /// Takes the host's input lists before the dialog is shown
        /// </summary>
        bool Initialize(Dictionary<string, List<string>> szInputDataDic);

        /// <summary>
        /// Gives the host the output lists after the dialog is closed
        /// </summary>
        Dictionary<string, List<string>> GetOutputData();

        /// <summary>
        /// Ends the dialog's work
        /// </summary>
        void Terminate();
    }
}
