using CommunityToolkit.Mvvm.Messaging;

namespace Ralsara.Client.Vendor.Library;

/// <summary>
/// WeakReferenceMessenger.Default is one for the whole server process, while every browser tab is a circuit of its own.
/// A component registered this way is handed only the messages sent from its own circuit (the circuit's dispatcher is
/// the synchronization context the component registered on), so one customer's basket, outlet or toasts never reach another.
/// </summary>
public static class CircuitMessenger
{
    public static void RegisterInCircuit<TMessage>(this IMessenger messenger, object recipient, MessageHandler<object, TMessage> handler)
        where TMessage : class
    {
        // The context is captured at registration, so call this from the component's own code on
        // its circuit.
        var circuit = SynchronizationContext.Current;
        messenger.Register<object, TMessage>(recipient, (r, m) =>
        {
            // A message sent from another context is dropped, not queued or forwarded.
            if (SynchronizationContext.Current == circuit) { handler(r, m); }
        });
    }
}
