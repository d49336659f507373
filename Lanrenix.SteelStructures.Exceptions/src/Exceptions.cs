/*
 * Turns error reports into events instead of thrown exceptions, so that subscribers decide how to
 * present or log them. A lazily created single handler wraps each reported exception in an
 * InternalException, which holds a description, the exception's stack trace and an optional source
 * object id. It then raises either the general event or the Tekla Structures event. No subscriber
 * means the report is dropped, so handlers must be attached before any Throw call matters. The
 * static class supplies fixed description texts for the common failure kinds.
 */
using System.Diagnostics;

namespace Lanrenix.SteelStructures.Exceptions
{
    public class ExceptionsHandler
    {
        private static readonly object sync_root = new object();

        private static ExceptionsHandler instance;

        public delegate void ExceptionRegisteredEventHandler(InternalException exception, bool inform_required, bool can_user_cancel_process, string in_addition);

        public delegate void TeklaStructuresExceptionRegisteredEventHandler(InternalException inner_exception);

        public event ExceptionRegisteredEventHandler ExceptionRegistered;

        public event TeklaStructuresExceptionRegisteredEventHandler TeklaStructuresExceptionRegistered;

        public static ExceptionsHandler Current
        {
            get
            {
                // The outer check skips the lock once the instance exists, and the inner check
                // stops two threads that both passed the outer check from each creating an
                // instance.
                if (instance == null)
                {
                    lock (sync_root)
                    {
                        if (instance == null)
                        {
                            instance = new ExceptionsHandler();
                        }
                    }
                }
                return instance;
            }
        }

        private ExceptionsHandler() { }

        public void Throw(string description, System.Exception exception, string source_object_guid = null, bool inform_required = true, bool can_user_cancel_process = false, string in_addition = null)
        {
            InternalException internal_exception = new InternalException(description, exception, source_object_guid);
            // The null-conditional call means a report with no subscribers attached is discarded
            // without any error.
            ExceptionRegistered?.Invoke(internal_exception, inform_required, can_user_cancel_process, in_addition);
        }

        public void Throw(string description, bool inform_required = true, bool can_user_cancel_process = false, string in_addition = null)
        {
            // This exception is created but never thrown, so its stack trace, and the StackTrace
            // built from it, has no frames.
            InternalException internal_exception = new InternalException(description, new System.Exception(), null);
            ExceptionRegistered?.Invoke(internal_exception, inform_required, can_user_cancel_process, in_addition);
        }

        public void ThrowInputDefinitionException(System.Exception exception)
        {
            InternalException internal_exception = new InternalException(Exceptions.INPUT_DEFINITION_EXCEPTION, exception, null);
            // These fixed-description reports pass false for inform_required and
            // can_user_cancel_process, and pass no additional text.
            ExceptionRegistered?.Invoke(internal_exception, false, false, null);
        }

        public void ThrowCoordinateSystemDefinitionException(System.Exception exception)
        {
            InternalException internal_exception = new InternalException(Exceptions.COORDINATE_SYSTEM_DEFINITION_EXCEPTION, exception, null);
            ExceptionRegistered?.Invoke(internal_exception, false, false, null);
        }

        public void ThrowTeklaStructuresException(string description, System.Exception exception, string source_object_guid = null)
        {
            InternalException internal_exception = new InternalException(description, exception, source_object_guid);
            // This uses a separate event, carrying only the wrapped exception with no inform or
            // cancel flags.
            TeklaStructuresExceptionRegistered?.Invoke(internal_exception);
        }
    }

    public static class Exceptions
    {
        public static string INPUT_DEFINITION_EXCEPTION = "ошибка определения исходных объектов";
        public static string COORDINATE_SYSTEM_DEFINITION_EXCEPTION = "ошибка установки системы координат";
        public static string COLUMN_CUTTING_EXCEPTION = "ошибка подрезки колонны";
        public static string PLUGIN_INPUT_DEFINITION_EXCEPTION = "ошибка определения исходных объектов компонента";
    }

    public class NumberingRequiredException : System.Exception
    {
        public System.Guid? GUID { get; }

        /// <summary>
        /// GUID is set only by this constructor, and the message constructor leaves it null.
        /// </summary>
        public NumberingRequiredException(System.Guid guid)
        {
            GUID = guid;
        }

        public NumberingRequiredException(string message) : base(message)
        {

        }
    }

    public class InternalException
    {
        public string Description { get; }

        public System.Exception Exception { get; }

        public StackTrace StackTrace { get; }

        public string SourceObjectGuid { get; }

        public InternalException(string description, System.Exception exception, string source_object_guid)
        {
            Description = description;
            Exception = exception;
            // The true argument requests file and line details where debug symbols allow. The
            // exception must not be null, since StackTrace rejects a null exception.
            StackTrace = new StackTrace(exception, true);
            SourceObjectGuid = source_object_guid;
        }
    }

    public enum NotificationTypesEnum
    {
        None,
        Desktop,
        Message
    }
}
