/*
 * Checks how the shared ExceptionsHandler.Current reports failures. Throw and the definition
 * helpers raise ExceptionRegistered with an InternalException, inform and cancel flags and an
 * extra text, while host failures raise only TeklaStructuresExceptionRegistered. The listen helper
 * subscribes to the shared event around one action and hands back what arrived in order, so each
 * test sees only its own reports.
 */
using System;
using System.Collections.Generic;
using Lanrenix.SteelStructures.Exceptions;
using Xunit;

public class ExceptionsTests
{
    /// <summary>
    /// Unsubscribes in finally so a failing action never leaves a handler attached to the shared
    /// handler instance, where it would collect reports from later tests.
    /// </summary>
    private static List<(InternalException exception, bool inform, bool cancel, string in_addition)> listen(Action report)
    {
        var received = new List<(InternalException, bool, bool, string)>();
        ExceptionsHandler.ExceptionRegisteredEventHandler handler = (exception, inform, cancel, in_addition) => received.Add((exception, inform, cancel, in_addition));
        ExceptionsHandler.Current.ExceptionRegistered += handler;
        try { report(); }
        finally { ExceptionsHandler.Current.ExceptionRegistered -= handler; }
        return received;
    }

    [Fact]
    public void Throw_with_exception_reaches_listeners_with_trace_guid_and_flags()
    {
        Exception thrown;
        // Raising and catching gives the test an exception that has actually been thrown to pass
        // on.
        try { throw new InvalidOperationException("bad input"); }
        catch (Exception e) { thrown = e; }

        // Arguments are description, exception, source guid, inform = false, cancel = true and the
        // extra text; each reappears in the single event.
        var received = listen(() => ExceptionsHandler.Current.Throw("cutting failed", thrown, "guid-1", false, true, "part 12"));

        var (exception, inform, cancel, in_addition) = Assert.Single(received);
        Assert.Equal("cutting failed", exception.Description);
        Assert.Same(thrown, exception.Exception);
        Assert.Equal("guid-1", exception.SourceObjectGuid);
        Assert.True(exception.StackTrace.FrameCount > 0);
        Assert.Equal((false, true, "part 12"), (inform, cancel, in_addition));
    }

    [Fact]
    public void Throw_with_description_only_gives_a_placeholder_exception_and_default_flags()
    {
        var received = listen(() => ExceptionsHandler.Current.Throw("nothing selected"));

        var (exception, inform, cancel, in_addition) = Assert.Single(received);
        Assert.Equal("nothing selected", exception.Description);
        // Without an exception argument a non-null placeholder is still supplied, the guid stays
        // null and the flags default to inform true, cancel false and a null extra text.
        Assert.NotNull(exception.Exception);
        Assert.Null(exception.SourceObjectGuid);
        Assert.Equal((true, false, null), (inform, cancel, in_addition));
    }

    [Fact]
    public void Definition_failures_use_the_shared_texts_without_inform_or_cancel()
    {
        var input_failure = new ArgumentException("input");
        var system_failure = new ArgumentException("system");

        var received = listen(() =>
        {
            ExceptionsHandler.Current.ThrowInputDefinitionException(input_failure);
            ExceptionsHandler.Current.ThrowCoordinateSystemDefinitionException(system_failure);
        });

        // Events arrive in call order, so index 0 is the input failure and index 1 the coordinate
        // system failure.
        Assert.Equal(2, received.Count);
        Assert.Equal(Exceptions.INPUT_DEFINITION_EXCEPTION, received[0].exception.Description);
        Assert.Same(input_failure, received[0].exception.Exception);
        Assert.Equal(Exceptions.COORDINATE_SYSTEM_DEFINITION_EXCEPTION, received[1].exception.Description);
        Assert.All(received, r => Assert.False(r.inform || r.cancel));
    }

    [Fact]
    public void Host_failures_go_only_to_their_own_event()
    {
        var host_failures = new List<InternalException>();
        ExceptionsHandler.TeklaStructuresExceptionRegisteredEventHandler handler = exception => host_failures.Add(exception);
        ExceptionsHandler.Current.TeklaStructuresExceptionRegistered += handler;
        List<(InternalException, bool, bool, string)> received;
        // The host handler is attached around listen so one call can be checked against both
        // events at once.
        try { received = listen(() => ExceptionsHandler.Current.ThrowTeklaStructuresException("host refused", new Exception(), "guid-2")); }
        finally { ExceptionsHandler.Current.TeklaStructuresExceptionRegistered -= handler; }

        Assert.Empty(received);
        Assert.Equal("host refused", Assert.Single(host_failures).Description);
        Assert.Equal("guid-2", host_failures[0].SourceObjectGuid);
    }

    [Fact]
    public void Numbering_required_carries_a_guid_or_a_message()
    {
        var guid = Guid.NewGuid();
        Assert.Equal(guid, new NumberingRequiredException(guid).GUID);
        var from_message = new NumberingRequiredException("number the model first");
        Assert.Null(from_message.GUID);
        Assert.Equal("number the model first", from_message.Message);
    }
}
