/*
 * Exposes a controller array that only this class can assign.
 */
using UnityEngine;

namespace Match {
  public class GameController {
		public Controller[] controllers { get; private set; }
	}
}
