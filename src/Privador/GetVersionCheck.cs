/*
 * Defines the callback shape for reporting a version check's two boolean outcomes.
 */
namespace Privador
{
	public delegate void GetVersionCheck (bool isUpdated, bool foreUpdate);
}
