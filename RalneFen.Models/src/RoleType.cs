/*
 * Two role kinds. Application has underlying value 0 and Tenant has 1.
 */
namespace RalneFen.Models
{
    public enum RoleType
    {
        Application,
        Tenant
    }
}
