/*
 * Gives the partial Solvarix class five events, each with hand-written add and remove accessors
 * that update one backing delegate field without a lock. Every accessor reads its field and builds
 * a new combined or reduced delegate from that snapshot. It then publishes the result with
 * Interlocked.CompareExchange, repeating until no other thread has changed the field in between.
 * Delegates are immutable, so code raising an event from a snapshot of a field keeps invoking the
 * list it read, even while handlers are being added or removed. The events share no state, and
 * each pair of accessors touches only its own field.
 */
namespace Brimeto.Solvarix.Core.Base
{
	public partial class Solvarix : Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix {
		/// <summary>
		/// Backed by _stakeoutAcceptEvent. The other four events repeat these accessors with a
		/// different field and argument type.
		/// </summary>
		public event System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs> StakeoutAccept_Event {
			add {
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs> current = default;
				// A plain read may see a stale value. That costs at most an extra pass, because
				// the failed exchange returns the field's real value and the loop retries with it.
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs> observed = _stakeoutAcceptEvent;
				// Retry loop: CompareExchange returns the value it found in _stakeoutAcceptEvent. If that is not the
				// snapshot we combined from, another subscriber won the race, so we rebuild from
				// the fresh value instead of overwriting its change.
				do {
					current = observed;
					// Combine appends value to the end of current's invocation list, so handlers
					// run in subscription order, and adding A twice puts A in the list twice. With
					// a null value, Combine returns current itself, and the exchange below
					// succeeds at once.
					System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs>)System.Delegate.Combine(current, value);
					// Writes updated only if the field still holds exactly the reference current.
					// Either way it returns what the field held, which becomes the snapshot for
					// the next pass.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs>>(ref _stakeoutAcceptEvent, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
			// Mirrors add, with Delegate.Remove in place of Combine.
			remove {
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs> observed = _stakeoutAcceptEvent;
				do {
					current = observed;
					// When the last handler is removed, Remove returns null and _stakeoutAcceptEvent goes back to
					// null, so anything raising the event must check for null.
					System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs>)System.Delegate.Remove(current, value);
					// Remove drops the last occurrence of value's list, so removing A from [A, B,
					// A] leaves [A, B]. If value is not subscribed, updated is the same reference
					// as current, so the exchange changes nothing and the loop ends on the first
					// pass.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutAcceptEventArgs>>(ref _stakeoutAcceptEvent, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
		}
		/// <summary>
		/// Same compare-and-swap pattern as StakeoutAccept_Event, backed by _stakeoutLineAcceptEvent, for accepted line
		/// stakeouts.
		/// </summary>
		public event System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs> StakeoutLineAccept_Event {
			add {
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs> observed = _stakeoutLineAcceptEvent;
				do {
					current = observed;
					// For example, with the field null, adding A builds [A]. If a concurrent add
					// of B lands first, the exchange returns [B] instead of null, and the next
					// pass combines [B] with A to give [B, A].
					System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs>)System.Delegate.Combine(current, value);
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs>>(ref _stakeoutLineAcceptEvent, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
			remove {
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs> observed = _stakeoutLineAcceptEvent;
				do {
					current = observed;
					System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs>)System.Delegate.Remove(current, value);
					// Removing from a null field is harmless: Remove(null, value) returns null,
					// and the exchange writes null back over null.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.StakeoutLineAcceptEventArgs>>(ref _stakeoutLineAcceptEvent, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
		}
		/// <summary>
		/// Same pattern, backed by _stakeoutCenter. This event shares its argument type with ShowStakeProgressUI
		/// but has a separate field, so handlers of one never receive the other.
		/// </summary>
		public event System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> StakeoutCenter {
			add {
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> observed = _stakeoutCenter;
				do {
					current = observed;
					System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>)System.Delegate.Combine(current, value);
					// StakeoutCenter and ShowStakeProgressUI have the same delegate type, so
					// naming the other event's field here would still compile. The ref target must
					// stay the same _stakeoutCenter that the snapshot was read from.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>>(ref _stakeoutCenter, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
			remove {
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> observed = _stakeoutCenter;
				do {
					current = observed;
					System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>)System.Delegate.Remove(current, value);
					// When two threads remove different handlers at once, the loser's exchange
					// fails. It then removes its handler from the winner's result, so both
					// removals survive.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>>(ref _stakeoutCenter, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
		}
		/// <summary>
		/// Same pattern, backed by _showStakeProgressUI.
		/// </summary>
		public event System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> ShowStakeProgressUI {
			add {
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> observed = _showStakeProgressUI;
				do {
					current = observed;
					System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>)System.Delegate.Combine(current, value);
					// As in every accessor here, the loop repeats only while other threads keep
					// changing _showStakeProgressUI. It never blocks and needs no lock object.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>>(ref _showStakeProgressUI, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
			remove {
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> observed = _showStakeProgressUI;
				do {
					current = observed;
					System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>)System.Delegate.Remove(current, value);
					// Unsubscribing a handler that was added twice takes two removals before it
					// stops being invoked.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs>>(ref _showStakeProgressUI, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
		}
		/// <summary>
		/// Same pattern, backed by _updateStakeProgressUI. The five accessors must each keep reading, combining and
		/// exchanging the same field; mixing the fields up would move handlers onto another event
		/// without any error.
		/// </summary>
		public event System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs> UpdateStakeProgressUI {
			add {
				System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs> observed = _updateStakeProgressUI;
				do {
					current = observed;
					System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs>)System.Delegate.Combine(current, value);
					// UpdateStakeProgressUI is the only one of the five whose argument type is
					// UpdateStakeProgressUIEventArgs. Its field cannot be confused with a
					// MultiPurposeEventArgs field without a compile error.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs>>(ref _updateStakeProgressUI, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
			remove {
				System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs> current = default;
				System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs> observed = _updateStakeProgressUI;
				do {
					current = observed;
					System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs> updated = (System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs>)System.Delegate.Remove(current, value);
					// Removing the sole handler writes null here, which is the same state the
					// field has before any subscription.
					observed = System.Threading.Interlocked.CompareExchange<System.EventHandler<Brimeto.Solvarix.Core.Model.UpdateStakeProgressUIEventArgs>>(ref _updateStakeProgressUI, updated, current);
				}
				while (!object.ReferenceEquals(observed, current));
			}
		}
	}
}
