// Stand-in for the Tapjoy SDK's event object: no Tapjoy event is ever sent here, so it only exists for ITapjoyEvent.
public class TapjoyEvent
{
}
