// Stand-in for the Tapjoy plug-in's event type (TapjoyEvent). The game only names it in the
// ITapjoyEvent interface and never sends one.
public class TapjoyEvent
{
}
