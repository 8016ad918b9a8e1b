/*
 * A model type in Entity.Model with no members at all.
 */
namespace Entity.Model
{
    public class Log
    {
    }
}
