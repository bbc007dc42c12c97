/*
 * Wraps a COM object and reaches its methods and properties by late binding through
 * Type.InvokeMember, so Word objects can be used without interop types. Results that are
 * themselves COM objects are wrapped again by GetOleProperty and OleCall, which lets calls be
 * chained. Each Call, GetProperty and SetProperty first checks that an object is held and throws
 * ApplicationException when none is.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;

namespace EvnoRo.GrammarChecking.MSWord
{
    public class OleObject
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Attributes

        private object _comObject;

        #endregion

        #region Properties

        internal object ComObject
        {
            get { return _comObject; }
        }

        public OleObject this[string propertyName]
        {
            get
            {
                return GetOleProperty(propertyName);
            }
        }

        private Type ObjectType
        {
            get { return _comObject.GetType(); }
        }

        #endregion

        #region Constructors

        internal OleObject(object comObject)
        {
            _comObject = comObject;
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Invokes a method by name. Any failure is logged and replaced by an ApplicationException
        /// that names only the method and has no inner exception, so callers cannot see the COM
        /// error of a failed call.
        /// </summary>
        public object Call(string methodName, params object[] args)
        {
            CheckInternalObject();
            Logger.Setup();
            object result;
            try
            {
                result = ObjectType.InvokeMember(methodName, BindingFlags.InvokeMethod, null, _comObject, args);
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                throw new ApplicationException(string.Format("Method {0} call error.", methodName));
            }

            return result;
        }

        private void CheckInternalObject()
        {
            if (_comObject == null)
            {
                Log.Info("CheckInternalObject(),  _comObject == null");
                throw new ApplicationException("Invalid Ole object.");
            }
        }

        /// <summary>
        /// Creates a COM object from a ProgID through the Visual Basic runtime's CreateObject.
        /// Returns null instead of throwing when creation fails.
        /// </summary>
        public static OleObject CreateObject(string progId)
        {
            OleObject result;

            try
            {
                var newObject = Microsoft.VisualBasic.Interaction.CreateObject(progId);
                result = (newObject != null ? new OleObject(newObject) : null);
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Brings the runtime wrapper's COM reference count to zero and always returns 0.
        /// </summary>
        public int FinalRelease()
        {
            if (_comObject != null)
            {
                while (Marshal.FinalReleaseComObject(_comObject) > 0) { }
            }

            return 0;
        }

        /// <summary>
        /// Wraps whatever the property returns, even null. A null result only fails later, when a
        /// member is used on the wrapper and CheckInternalObject throws.
        /// </summary>
        public OleObject GetOleProperty(string propertyName)
        {
            return new OleObject(GetProperty(propertyName));
        }

        /// <summary>
        /// Unlike Call, failures here are not caught, so the original exception, including any
        /// inner COM exception, reaches the caller.
        /// </summary>
        public object GetProperty(string propertyName)
        {
            CheckInternalObject();
            return ObjectType.InvokeMember(propertyName, BindingFlags.GetProperty, null, _comObject, null);
        }

        /// <summary>
        /// A value of another type throws InvalidCastException, and a null result throws when T is
        /// a value type such as int.
        /// </summary>
        public T GetProperty<T>(string propertyName)
        {
            return (T)GetProperty(propertyName);
        }

        /// <summary>
        /// Reads an indexed property with one argument, such as a named entry of CommandBars.
        /// </summary>
        public object GetProperty(string propertyName, object arg)
        {
            CheckInternalObject();
            return ObjectType.InvokeMember(propertyName, BindingFlags.GetProperty, null, _comObject, new[] { arg });
        }

        public static bool IsValid(OleObject oleObject)
        {
            return oleObject != null && oleObject._comObject != null;
        }

        public OleObject OleCall(string methodName, params object[] args)
        {
            return new OleObject(Call(methodName, args));
        }

        /// <summary>
        /// Decrements the COM reference count once and returns the new count. Returns 0 when
        /// nothing is held.
        /// </summary>
        public int Release()
        {
            return _comObject == null ? 0 : Marshal.ReleaseComObject(_comObject);
        }

        /// <summary>
        /// Passes the underlying COM object rather than the wrapper.
        /// </summary>
        public void SetOleProperty(string propertyName, OleObject value)
        {
            SetProperty(propertyName, value.ComObject);
        }

        public void SetProperty(string propertyName, object value)
        {
            CheckInternalObject();
            ObjectType.InvokeMember(propertyName, BindingFlags.SetProperty, null, _comObject, new[] { value });
        }

        #endregion
    }
}
