// Marks the app's managers (Manager, GameAppFacade); nothing calls them through it.
public interface IManager
{
}
