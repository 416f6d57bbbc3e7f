/*
 * Enums for ticket priority, open or closed status and processing status; priority values run 6–9.
 */
namespace Helpdesk.BLL
{
    public enum TicketPriority
    {
        low =6,
        medium=7,
        high=8,
        critical=9
    }
    public enum TicketStatus
    {
        Open = 0,
        Close = 1
    }

    public enum TicketProcessStatus
    { 
      unsolved=1,
        pending=2,
        solved=3
    }
}
