/*
 * Declares an empty public category class with no members.
 */
namespace BackOfficeClass.Configuration
{
    public class CCategory
    {
    }
}
