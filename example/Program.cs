using System;
using System.Collections.Generic;
using System.Linq;
using Mileria.GXW3.WorkWindow.Parameter.IntelliParameterDlg;

namespace Example {
    /// <summary>
    /// Does the host's part: opens the dialog with the input of the arguments and prints its output
    /// </summary>
    public static class Program {
        /// <summary>
        /// Each argument is one input entry, KEY=v1,v2,…
        /// </summary>
        [STAThread]
        public static void Main(String[] szArgs) {
            Dictionary<String, List<String>> szInputDic = szArgs.Select(szArg => szArg.Split(new[] { '=' }, 2))
                .ToDictionary(szPair => szPair[0], szPair => szPair[1].Split(',').ToList());

            MCodeCommentEditorFXV dialog = new MCodeCommentEditorFXV();
            ISpecialToolDialog.ISpecialToolDialog tool = dialog;
            tool.Initialize(szInputDic);
            dialog.ShowDialog();

            foreach (KeyValuePair<String, List<String>> output in tool.GetOutputData()) {
                Console.WriteLine(output.Key + "=" + String.Join(",", output.Value));
            }
            tool.Terminate();
        }
    }
}
