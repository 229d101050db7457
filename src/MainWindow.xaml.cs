/*
 * Runs the git command-line tool from two routed event handlers: one initializes a repository in
 * the current working directory, and the other stages everything there and commits it with the
 * message control's text. Each handler waits on the calling thread for git to exit and writes a
 * status into that same control only on exit code zero.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;

namespace GitSystem
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void InitRepository(object sender, RoutedEventArgs e)
        {
            ProcessStartInfo cmdInit = new ProcessStartInfo();
            cmdInit.FileName = "git";
            // QuoteArgument doubles the trailing backslash, so C:\repo\ is passed as "C:\repo\\"
            // and git receives C:\repo\.
            cmdInit.Arguments = "init " + QuoteArgument(Directory.GetCurrentDirectory() + @"\");
            Process init = Process.Start(cmdInit);
            init.WaitForExit();

            if (init.ExitCode == 0)
                message.Text = "Репозиторий создан";
        }

        private void CreateCommit(object sender, RoutedEventArgs e)
        {
            // The text is read first because a successful commit overwrites this same control.
            String msg = this.message.Text;

            ProcessStartInfo cmdAdd = new ProcessStartInfo();
            cmdAdd.FileName = "git";
            cmdAdd.Arguments = "add " + QuoteArgument(Directory.GetCurrentDirectory() + @"\.");
            Process.Start(cmdAdd)?.WaitForExit();

            ProcessStartInfo cmdCommit = new ProcessStartInfo();
            cmdCommit.FileName = "git";
            // The "--" restricts the commit to paths under the working directory.
            cmdCommit.Arguments = "commit -m " + QuoteArgument(msg) + " -- " + QuoteArgument(Directory.GetCurrentDirectory());
            Process commit = Process.Start(cmdCommit);
            commit.WaitForExit();

            if (commit.ExitCode == 0)
                message.Text = "Коммит создан";
        }

        /// <summary>
        /// Backslashes are held back and only matter before a quote or the end of the string: a\"b
        /// becomes "a\\\"b", because one backslash before a quote yields 1*2+1 = 3.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                    sb.Append('\\', backslashes * 2 + 1);
                else
                    sb.Append('\\', backslashes);
                backslashes = 0;
                sb.Append(ch);
            }
            // Trailing backslashes are doubled so the closing quote is not escaped.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
    }

}
