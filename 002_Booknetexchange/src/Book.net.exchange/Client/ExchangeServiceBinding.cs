#pragma warning disable 1591

namespace Book.net.exchange {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class ExchangeServiceBinding : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public event SyncFolderHierarchyCompletedEventHandler SyncFolderHierarchyCompleted {
            add {
                // The lock makes the read of the field, the Combine and the write back one step,
                // so two threads subscribing at once cannot both start from the same old list.
                lock (this) {
                    // Combine treats a null field as empty, so for handler A then B the field goes
                    // null, then A, then the list A followed by B, which is also the order they
                    // run in.
                    this.syncFolderHierarchyCompleted = ((SyncFolderHierarchyCompletedEventHandler)(System.Delegate.Combine(this.syncFolderHierarchyCompleted, value)));
                }
            }
            // Unsubscribing takes the same instance lock as subscribing, so a remove racing an add
            // on another thread still sees the list the add produced.
            remove {
                lock (this) {
                    // When the handler removed was the only one, Remove returns null and the field
                    // goes back to having no subscribers.
                    this.syncFolderHierarchyCompleted = ((SyncFolderHierarchyCompletedEventHandler)(System.Delegate.Remove(this.syncFolderHierarchyCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event SyncFolderItemsCompletedEventHandler SyncFolderItemsCompleted {
            add {
                lock (this) {
                    // Delegates are immutable, so Combine returns a new object rather than
                    // changing the list other code may already hold.
                    this.syncFolderItemsCompleted = ((SyncFolderItemsCompletedEventHandler)(System.Delegate.Combine(this.syncFolderItemsCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // Remove takes out the last matching entry only: with A, B, A subscribed,
                    // removing A leaves A followed by B.
                    this.syncFolderItemsCompleted = ((SyncFolderItemsCompletedEventHandler)(System.Delegate.Remove(this.syncFolderItemsCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateManagedFolderCompletedEventHandler CreateManagedFolderCompleted {
            add {
                lock (this) {
                    // A cast is needed because Combine returns the base Delegate type, not the
                    // event's own handler type.
                    this.createManagedFolderCompleted = ((CreateManagedFolderCompletedEventHandler)(System.Delegate.Combine(this.createManagedFolderCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // Removing a handler that was never added returns the list unchanged, so a
                    // stray unsubscribe is harmless.
                    this.createManagedFolderCompleted = ((CreateManagedFolderCompletedEventHandler)(System.Delegate.Remove(this.createManagedFolderCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetItemCompletedEventHandler GetItemCompleted {
            add {
                lock (this) {
                    // Subscribing the same handler twice puts it in the list twice, and it then
                    // runs twice per raise.
                    this.getItemCompleted = ((GetItemCompletedEventHandler)(System.Delegate.Combine(this.getItemCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // With a handler subscribed twice, one unsubscribe leaves one copy in place,
                    // so callers must pair each add with a remove.
                    this.getItemCompleted = ((GetItemCompletedEventHandler)(System.Delegate.Remove(this.getItemCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateItemCompletedEventHandler CreateItemCompleted {
            add {
                lock (this) {
                    // Combine with a null value returns the field as it was, so subscribing null
                    // leaves the list unchanged.
                    this.createItemCompleted = ((CreateItemCompletedEventHandler)(System.Delegate.Combine(this.createItemCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.createItemCompleted = ((CreateItemCompletedEventHandler)(System.Delegate.Remove(this.createItemCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event DeleteItemCompletedEventHandler DeleteItemCompleted {
            add {
                // Locking on this means any other code that locks on the same client instance
                // waits for, and is waited on by, these accessors.
                lock (this) {
                    // Without the lock, two threads could each read the list A, append B and C
                    // separately, and the later write would drop one of them.
                    this.deleteItemCompleted = ((DeleteItemCompletedEventHandler)(System.Delegate.Combine(this.deleteItemCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.deleteItemCompleted = ((DeleteItemCompletedEventHandler)(System.Delegate.Remove(this.deleteItemCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event UpdateItemCompletedEventHandler UpdateItemCompleted {
            add {
                // The lock covers only building and storing the new list. No handler is invoked
                // here, so subscriber code never runs while the lock is held.
                lock (this) {
                    this.updateItemCompleted = ((UpdateItemCompletedEventHandler)(System.Delegate.Combine(this.updateItemCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // As long as a handler stays subscribed, the client holds a reference to its
                    // target object through this field, keeping that object reachable.
                    this.updateItemCompleted = ((UpdateItemCompletedEventHandler)(System.Delegate.Remove(this.updateItemCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event SendItemCompletedEventHandler SendItemCompleted {
            add {
                lock (this) {
                    // When value is itself a multicast list, Combine appends its whole invocation
                    // list after the current one.
                    this.sendItemCompleted = ((SendItemCompletedEventHandler)(System.Delegate.Combine(this.sendItemCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.sendItemCompleted = ((SendItemCompletedEventHandler)(System.Delegate.Remove(this.sendItemCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event MoveItemCompletedEventHandler MoveItemCompleted {
            add {
                lock (this) {
                    // Storing a reference is atomic in .NET, so code that reads this field without
                    // the lock sees either the whole old list or the whole new one.
                    this.moveItemCompleted = ((MoveItemCompletedEventHandler)(System.Delegate.Combine(this.moveItemCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // If value is a multicast list, it is removed only when it appears as one
                    // unbroken run: removing A and C from A, B, C finds no match and changes
                    // nothing.
                    this.moveItemCompleted = ((MoveItemCompletedEventHandler)(System.Delegate.Remove(this.moveItemCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CopyItemCompletedEventHandler CopyItemCompleted {
            add {
                lock (this) {
                    // Combine of a null field and a null value yields null, so the event still
                    // counts as having no subscribers.
                    this.copyItemCompleted = ((CopyItemCompletedEventHandler)(System.Delegate.Combine(this.copyItemCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // Remove on a null field returns null, so unsubscribing from an event that has
                    // no handlers does nothing.
                    this.copyItemCompleted = ((CopyItemCompletedEventHandler)(System.Delegate.Remove(this.copyItemCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateAttachmentCompletedEventHandler CreateAttachmentCompleted {
            add {
                lock (this) {
                    // The accessor pattern is the same as for the earlier events, with its own
                    // field and handler type and the shared instance lock.
                    this.createAttachmentCompleted = ((CreateAttachmentCompletedEventHandler)(System.Delegate.Combine(this.createAttachmentCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // Removal matches on the same method and target, so two separate lambdas with
                    // identical bodies are not equal and do not remove each other.
                    this.createAttachmentCompleted = ((CreateAttachmentCompletedEventHandler)(System.Delegate.Remove(this.createAttachmentCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event DeleteAttachmentCompletedEventHandler DeleteAttachmentCompleted {
            add {
                lock (this) {
                    // Because each event has its own field, subscribing here does not change the
                    // lists of the other events, even though they all use one lock.
                    this.deleteAttachmentCompleted = ((DeleteAttachmentCompletedEventHandler)(System.Delegate.Combine(this.deleteAttachmentCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // A handler removed on another thread may still run once if the raising code
                    // already read the old list before this write.
                    this.deleteAttachmentCompleted = ((DeleteAttachmentCompletedEventHandler)(System.Delegate.Remove(this.deleteAttachmentCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetAttachmentCompletedEventHandler GetAttachmentCompleted {
            add {
                lock (this) {
                    this.getAttachmentCompleted = ((GetAttachmentCompletedEventHandler)(System.Delegate.Combine(this.getAttachmentCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.getAttachmentCompleted = ((GetAttachmentCompletedEventHandler)(System.Delegate.Remove(this.getAttachmentCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetDelegateCompletedEventHandler GetDelegateCompleted {
            add {
                lock (this) {
                    // The field ends up holding every subscribed handler, in the order they were
                    // added, as one multicast delegate.
                    this.getDelegateCompleted = ((GetDelegateCompletedEventHandler)(System.Delegate.Combine(this.getDelegateCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.getDelegateCompleted = ((GetDelegateCompletedEventHandler)(System.Delegate.Remove(this.getDelegateCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event AddDelegateCompletedEventHandler AddDelegateCompleted {
            add {
                lock (this) {
                    // Because the lock is held only briefly, many subscribers on different threads
                    // take turns rather than block each other for long.
                    this.addDelegateCompleted = ((AddDelegateCompletedEventHandler)(System.Delegate.Combine(this.addDelegateCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // Unsubscribing here while another thread subscribes to a different event on
                    // the same client is serialized by the one instance lock.
                    this.addDelegateCompleted = ((AddDelegateCompletedEventHandler)(System.Delegate.Remove(this.addDelegateCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event RemoveDelegateCompletedEventHandler RemoveDelegateCompleted {
            add {
                lock (this) {
                    this.removeDelegateCompleted = ((RemoveDelegateCompletedEventHandler)(System.Delegate.Combine(this.removeDelegateCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.removeDelegateCompleted = ((RemoveDelegateCompletedEventHandler)(System.Delegate.Remove(this.removeDelegateCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event UpdateDelegateCompletedEventHandler UpdateDelegateCompleted {
            add {
                lock (this) {
                    // A subscriber on a client object shared between threads can add a handler
                    // here without extra locking of its own.
                    this.updateDelegateCompleted = ((UpdateDelegateCompletedEventHandler)(System.Delegate.Combine(this.updateDelegateCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.updateDelegateCompleted = ((UpdateDelegateCompletedEventHandler)(System.Delegate.Remove(this.updateDelegateCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateUserConfigurationCompletedEventHandler CreateUserConfigurationCompleted {
            add {
                lock (this) {
                    // The new list replaces the field only after Combine succeeds, so the old list
                    // stays in place if the call throws.
                    this.createUserConfigurationCompleted = ((CreateUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.createUserConfigurationCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.createUserConfigurationCompleted = ((CreateUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.createUserConfigurationCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event DeleteUserConfigurationCompletedEventHandler DeleteUserConfigurationCompleted {
            add {
                lock (this) {
                    this.deleteUserConfigurationCompleted = ((DeleteUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.deleteUserConfigurationCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // A handler removed from this event is no longer reachable through the client,
                    // so its target can be collected unless referenced elsewhere.
                    this.deleteUserConfigurationCompleted = ((DeleteUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.deleteUserConfigurationCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetUserConfigurationCompletedEventHandler GetUserConfigurationCompleted {
            add {
                lock (this) {
                    this.getUserConfigurationCompleted = ((GetUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.getUserConfigurationCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.getUserConfigurationCompleted = ((GetUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.getUserConfigurationCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event UpdateUserConfigurationCompletedEventHandler UpdateUserConfigurationCompleted {
            add {
                lock (this) {
                    // Subscribing the same handler instance to several of these events adds it to
                    // each event's own list independently.
                    this.updateUserConfigurationCompleted = ((UpdateUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.updateUserConfigurationCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.updateUserConfigurationCompleted = ((UpdateUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.updateUserConfigurationCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetUserAvailabilityCompletedEventHandler GetUserAvailabilityCompleted {
            add {
                lock (this) {
                    // A handler added while another thread holds the lock for a different event
                    // waits until that lock is released.
                    this.getUserAvailabilityCompleted = ((GetUserAvailabilityCompletedEventHandler)(System.Delegate.Combine(this.getUserAvailabilityCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.getUserAvailabilityCompleted = ((GetUserAvailabilityCompletedEventHandler)(System.Delegate.Remove(this.getUserAvailabilityCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetUserOofSettingsCompletedEventHandler GetUserOofSettingsCompleted {
            add {
                lock (this) {
                    this.getUserOofSettingsCompleted = ((GetUserOofSettingsCompletedEventHandler)(System.Delegate.Combine(this.getUserOofSettingsCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // To stop receiving these notifications, remove the same delegate instance
                    // that was added, or one equal to it in method and target.
                    this.getUserOofSettingsCompleted = ((GetUserOofSettingsCompletedEventHandler)(System.Delegate.Remove(this.getUserOofSettingsCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event SetUserOofSettingsCompletedEventHandler SetUserOofSettingsCompleted {
            add {
                lock (this) {
                    this.setUserOofSettingsCompleted = ((SetUserOofSettingsCompletedEventHandler)(System.Delegate.Combine(this.setUserOofSettingsCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.setUserOofSettingsCompleted = ((SetUserOofSettingsCompletedEventHandler)(System.Delegate.Remove(this.setUserOofSettingsCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetServiceConfigurationCompletedEventHandler GetServiceConfigurationCompleted {
            add {
                lock (this) {
                    // Each subscription adds one more call per raise, so the cost of a raise grows
                    // with the number of handlers in the list.
                    this.getServiceConfigurationCompleted = ((GetServiceConfigurationCompletedEventHandler)(System.Delegate.Combine(this.getServiceConfigurationCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.getServiceConfigurationCompleted = ((GetServiceConfigurationCompletedEventHandler)(System.Delegate.Remove(this.getServiceConfigurationCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetMailTipsCompletedEventHandler GetMailTipsCompleted {
            add {
                lock (this) {
                    // Subscribing from inside a running handler changes only the new list; the
                    // list that is already being invoked keeps its old contents.
                    this.getMailTipsCompleted = ((GetMailTipsCompletedEventHandler)(System.Delegate.Combine(this.getMailTipsCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    this.getMailTipsCompleted = ((GetMailTipsCompletedEventHandler)(System.Delegate.Remove(this.getMailTipsCompleted, value)));
                }
            }
        }
        
        /// <remarks/>
        public event PlayOnPhoneCompletedEventHandler PlayOnPhoneCompleted {
            add {
                lock (this) {
                    // This accessor follows the same locking and Combine pattern as the events
                    // above it.
                    this.playOnPhoneCompleted = ((PlayOnPhoneCompletedEventHandler)(System.Delegate.Combine(this.playOnPhoneCompleted, value)));
                }
            }
            remove {
                lock (this) {
                    // Removing the last remaining handler sets the field to null, which marks the
                    // event as having no subscribers again.
                    this.playOnPhoneCompleted = ((PlayOnPhoneCompletedEventHandler)(System.Delegate.Remove(this.playOnPhoneCompleted, value)));
                }
            }
        }
    }
}

#pragma warning restore 1591
