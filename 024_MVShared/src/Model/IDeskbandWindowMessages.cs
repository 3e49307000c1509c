/*
 * One-method contract through which a deskband announces itself to the application.
 */
namespace MVShared.Model
{
    public interface IDeskbandWindowMessages
    {
        void DeskbandSaysHello();
    }
}
