/*
 * Temporarily overrides AutoCAD system variables. LocalSystemVariable sets a value in its
 * constructor, keeps the previous value and puts it back in Dispose, so a using block scopes the
 * change. The MyCommand methods show the pattern, on OSMODE alone and on four variables at once
 * through LocalSystemVariables. GetValue and SetValue reject unknown names and convert new values
 * to the variable's current type.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;


namespace Realtime.AutoCAD.Toolkit
{ 
    internal class SysVarsTools
    {
        public static void MyCommand()
        {
            using (var _ = new LocalSystemVariable("OSMODE", 0))
            {
                WriteMessage("In MyCommand(): The value of OSMODE is now {0}", _.Value);
            }
            // Runs after the using block, so it prints the value that Dispose restored, not the 0
            // set inside the block.
            WriteMessage("Exiting MyCommand(): the value of OSMODE is now {0}", Application.GetSystemVariable("OSMODE"));
            return;
        }


        /// <summary>
        /// Updated version which lets you restore the variables having 
        /// set multiple system variables at once.  
        /// </summary>
        /// 
        public static void MyCommand2()
        {
            using (var _ = new LocalSystemVariables())
            {
                _["CMDECHO"] = 0;
                _["HIGHLIGHT"] = 0;
                _["BLIPMODE"] = 0;
                _["OSMODE"] = 0;
            }
        }


        /// <summary>
        /// If you are using C# 5, you can use the dynamic type to shorten
        /// the code a bit.  
        /// 
        /// This is still using just 4 sysvars. 
        /// In the real world, I think you need to set these kinds of
        /// sysvars when working with AutoCAD COM through C#.
        /// </summary>
        public static void MyCommand3()
        {
            dynamic _ = new LocalSystemVariables();
            using (_)
            {
                _.CmdEcho = 0;
                _.Highlight = 0;
                _.BlipMode = 0;
                _.OSMode = 0;
            }
            return;
        }

        /// <summary>
        /// Writes to the active document's editor, so it needs an open document when called.
        /// </summary>
        public static void WriteMessage(string fmt, params object[] args)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application
                .DocumentManager.MdiActiveDocument.Editor.WriteMessage(fmt, args);
        }

    }


    public class LocalSystemVariable : IDisposable
    {
        public LocalSystemVariable(string name, object newval)
        {
            this.name = name;
            oldval = SetValue(name, newval);
        }

        public string Name { get { return name; } }
        public object Value
        {
            get { return GetValue(name, true); }
            set { SetValue(name, value); }
        }

        #region Utilities

        internal static object GetValue(string name, bool validate = false)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("name");

            try
            {
                var val = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable(name);
                // The catch below catches this throw, so a null result is handled like any lookup
                // failure: an ArgumentException naming the variable when validate is set,
                // otherwise null.
                if (val == null)
                    throw new ArgumentException("name");

                return val;
            }
            catch
            {
                if (validate)
                    throw new ArgumentException(string.Format("Invalid System Variable Name: {0}", name));

                return null;
            }
        }

        internal static object SetValue(string name, object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            // A validated read, so an unknown name throws here before anything is written;
            // SetValue returns this previous value to its caller.
            var oldval = GetValue(name, validate: true);
            // If the variable holds a short and an int 0 is passed, Convert.ChangeType turns it
            // into a short 0; SetSystemVariable then gets the type the variable already stores,
            // and the Equals test compares like types.
            var newval = value;

            // ensure type match
            if (oldval.GetType() != value.GetType())
                newval = Convert.ChangeType(value, oldval.GetType());

            if (!Equals(newval, oldval))
                Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable(name, newval);

            return oldval;
        }

        #endregion Utilities

        #region IDispose Impl

        public void Dispose()
        {
            // oldval is null only after an earlier Dispose, so a second call does nothing; the
            // finally clears it even when the restore throws, so the restore is tried only once.
            if (oldval != null)
            {
                try
                {
                    SetValue(name, oldval);
                }
                finally
                {
                    oldval = null;
                }
            }
        }

        #endregion IDispose Impl

        #region private members

        private string name = string.Empty;
        private object oldval;

        #endregion private members
    }
}
