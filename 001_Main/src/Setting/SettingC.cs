/*
 * Declares a parameterless void delegate; inside Main.Setting, plain EventHandler refers to it.
 */
namespace Main.Setting
{
    public delegate void EventHandler();
}
