/*
 * Declares a single parameterless callback, incentivizeUsers, for implementers.
 */
namespace SelteMex
{
    interface IuserInIcentivizedCallback
    {
        void incentivizeUsers();
    }
}
