/*
 * Stores a container's measured weight in ActualWeight, replacing any earlier value.
 */
namespace Zenrovik.BusinessObjects
{
    public class OrderContainer
    {
        public static void UpdateActualContainerWeight(int orderContainerID, float weight)
        {
            DataAccess.Execute("UPDATE OrderContainer SET ActualWeight = @p1 WHERE OrderContainerID = @p0",
                orderContainerID, weight);
        }
    }
}
