/*
 * Contract for a startable, clearable, named component that reports whether work is pending.
 */
namespace LORRAVEX.Model.INetAvailManager{
  internal interface IComponent {
		bool Start();
		void Clear();
		bool IsPending();
		string Name{get;}
  }
}
