/*
 * Process-wide singleton holding item and NPC tables. Only the name "items" is handled: setting it
 * replaces the item list, getting it returns the list cast to T, and any other name is ignored or
 * returns null.
 */
using Saga.Database.Entities;

public class Cache
{
    public static readonly Cache sharedInstance = new Cache();

    public ItemList items = new ItemList();
    public NpcList npcs = new NpcList();

    private Cache()
    {
    }

    public void setTableWithName(string name, object value)
    {
        if (name == "items" && value != null)
        {
            // A value that is not an ItemList sets items to null, since as returns null on a
            // failed cast.
            this.items = value as ItemList;
        }
    }

    public T getTableWithName<T>(string name) where T : class, new()
    {
        if (name == "items")
            return this.items as T;
        else
            return null;
    }
}
