/*
 * Lets a component report it finished, saying whether the chain may continue, and write debug
 * text.
 */
using System;


namespace LORRAVEX.Model.INetAvailManager {
  internal interface IComponentContext {
    void SignalFinishedAction(bool allowINetAvailChainContinue, IComponent signallingIComp);
		void DebugOut(String str);
  }
}
