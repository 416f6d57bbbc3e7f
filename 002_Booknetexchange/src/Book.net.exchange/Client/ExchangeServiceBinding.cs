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
                lock (this) {
                    this.u = ((SyncFolderHierarchyCompletedEventHandler)(System.Delegate.Combine(this.u, value)));
                }
            }
            remove {
                lock (this) {
                    this.u = ((SyncFolderHierarchyCompletedEventHandler)(System.Delegate.Remove(this.u, value)));
                }
            }
        }
        
        /// <remarks/>
        public event SyncFolderItemsCompletedEventHandler SyncFolderItemsCompleted {
            add {
                lock (this) {
                    this.v = ((SyncFolderItemsCompletedEventHandler)(System.Delegate.Combine(this.v, value)));
                }
            }
            remove {
                lock (this) {
                    this.v = ((SyncFolderItemsCompletedEventHandler)(System.Delegate.Remove(this.v, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateManagedFolderCompletedEventHandler CreateManagedFolderCompleted {
            add {
                lock (this) {
                    this.w = ((CreateManagedFolderCompletedEventHandler)(System.Delegate.Combine(this.w, value)));
                }
            }
            remove {
                lock (this) {
                    this.w = ((CreateManagedFolderCompletedEventHandler)(System.Delegate.Remove(this.w, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetItemCompletedEventHandler GetItemCompleted {
            add {
                lock (this) {
                    this.x = ((GetItemCompletedEventHandler)(System.Delegate.Combine(this.x, value)));
                }
            }
            remove {
                lock (this) {
                    this.x = ((GetItemCompletedEventHandler)(System.Delegate.Remove(this.x, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateItemCompletedEventHandler CreateItemCompleted {
            add {
                lock (this) {
                    this.y = ((CreateItemCompletedEventHandler)(System.Delegate.Combine(this.y, value)));
                }
            }
            remove {
                lock (this) {
                    this.y = ((CreateItemCompletedEventHandler)(System.Delegate.Remove(this.y, value)));
                }
            }
        }
        
        /// <remarks/>
        public event DeleteItemCompletedEventHandler DeleteItemCompleted {
            add {
                lock (this) {
                    this.z = ((DeleteItemCompletedEventHandler)(System.Delegate.Combine(this.z, value)));
                }
            }
            remove {
                lock (this) {
                    this.z = ((DeleteItemCompletedEventHandler)(System.Delegate.Remove(this.z, value)));
                }
            }
        }
        
        /// <remarks/>
        public event UpdateItemCompletedEventHandler UpdateItemCompleted {
            add {
                lock (this) {
                    this.aa = ((UpdateItemCompletedEventHandler)(System.Delegate.Combine(this.aa, value)));
                }
            }
            remove {
                lock (this) {
                    this.aa = ((UpdateItemCompletedEventHandler)(System.Delegate.Remove(this.aa, value)));
                }
            }
        }
        
        /// <remarks/>
        public event SendItemCompletedEventHandler SendItemCompleted {
            add {
                lock (this) {
                    this.ab = ((SendItemCompletedEventHandler)(System.Delegate.Combine(this.ab, value)));
                }
            }
            remove {
                lock (this) {
                    this.ab = ((SendItemCompletedEventHandler)(System.Delegate.Remove(this.ab, value)));
                }
            }
        }
        
        /// <remarks/>
        public event MoveItemCompletedEventHandler MoveItemCompleted {
            add {
                lock (this) {
                    this.ac = ((MoveItemCompletedEventHandler)(System.Delegate.Combine(this.ac, value)));
                }
            }
            remove {
                lock (this) {
                    this.ac = ((MoveItemCompletedEventHandler)(System.Delegate.Remove(this.ac, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CopyItemCompletedEventHandler CopyItemCompleted {
            add {
                lock (this) {
                    this.ad = ((CopyItemCompletedEventHandler)(System.Delegate.Combine(this.ad, value)));
                }
            }
            remove {
                lock (this) {
                    this.ad = ((CopyItemCompletedEventHandler)(System.Delegate.Remove(this.ad, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateAttachmentCompletedEventHandler CreateAttachmentCompleted {
            add {
                lock (this) {
                    this.ae = ((CreateAttachmentCompletedEventHandler)(System.Delegate.Combine(this.ae, value)));
                }
            }
            remove {
                lock (this) {
                    this.ae = ((CreateAttachmentCompletedEventHandler)(System.Delegate.Remove(this.ae, value)));
                }
            }
        }
        
        /// <remarks/>
        public event DeleteAttachmentCompletedEventHandler DeleteAttachmentCompleted {
            add {
                lock (this) {
                    this.af = ((DeleteAttachmentCompletedEventHandler)(System.Delegate.Combine(this.af, value)));
                }
            }
            remove {
                lock (this) {
                    this.af = ((DeleteAttachmentCompletedEventHandler)(System.Delegate.Remove(this.af, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetAttachmentCompletedEventHandler GetAttachmentCompleted {
            add {
                lock (this) {
                    this.ag = ((GetAttachmentCompletedEventHandler)(System.Delegate.Combine(this.ag, value)));
                }
            }
            remove {
                lock (this) {
                    this.ag = ((GetAttachmentCompletedEventHandler)(System.Delegate.Remove(this.ag, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetDelegateCompletedEventHandler GetDelegateCompleted {
            add {
                lock (this) {
                    this.ah = ((GetDelegateCompletedEventHandler)(System.Delegate.Combine(this.ah, value)));
                }
            }
            remove {
                lock (this) {
                    this.ah = ((GetDelegateCompletedEventHandler)(System.Delegate.Remove(this.ah, value)));
                }
            }
        }
        
        /// <remarks/>
        public event AddDelegateCompletedEventHandler AddDelegateCompleted {
            add {
                lock (this) {
                    this.ai = ((AddDelegateCompletedEventHandler)(System.Delegate.Combine(this.ai, value)));
                }
            }
            remove {
                lock (this) {
                    this.ai = ((AddDelegateCompletedEventHandler)(System.Delegate.Remove(this.ai, value)));
                }
            }
        }
        
        /// <remarks/>
        public event RemoveDelegateCompletedEventHandler RemoveDelegateCompleted {
            add {
                lock (this) {
                    this.aj = ((RemoveDelegateCompletedEventHandler)(System.Delegate.Combine(this.aj, value)));
                }
            }
            remove {
                lock (this) {
                    this.aj = ((RemoveDelegateCompletedEventHandler)(System.Delegate.Remove(this.aj, value)));
                }
            }
        }
        
        /// <remarks/>
        public event UpdateDelegateCompletedEventHandler UpdateDelegateCompleted {
            add {
                lock (this) {
                    this.ak = ((UpdateDelegateCompletedEventHandler)(System.Delegate.Combine(this.ak, value)));
                }
            }
            remove {
                lock (this) {
                    this.ak = ((UpdateDelegateCompletedEventHandler)(System.Delegate.Remove(this.ak, value)));
                }
            }
        }
        
        /// <remarks/>
        public event CreateUserConfigurationCompletedEventHandler CreateUserConfigurationCompleted {
            add {
                lock (this) {
                    this.al = ((CreateUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.al, value)));
                }
            }
            remove {
                lock (this) {
                    this.al = ((CreateUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.al, value)));
                }
            }
        }
        
        /// <remarks/>
        public event DeleteUserConfigurationCompletedEventHandler DeleteUserConfigurationCompleted {
            add {
                lock (this) {
                    this.am = ((DeleteUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.am, value)));
                }
            }
            remove {
                lock (this) {
                    this.am = ((DeleteUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.am, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetUserConfigurationCompletedEventHandler GetUserConfigurationCompleted {
            add {
                lock (this) {
                    this.an = ((GetUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.an, value)));
                }
            }
            remove {
                lock (this) {
                    this.an = ((GetUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.an, value)));
                }
            }
        }
        
        /// <remarks/>
        public event UpdateUserConfigurationCompletedEventHandler UpdateUserConfigurationCompleted {
            add {
                lock (this) {
                    this.ao = ((UpdateUserConfigurationCompletedEventHandler)(System.Delegate.Combine(this.ao, value)));
                }
            }
            remove {
                lock (this) {
                    this.ao = ((UpdateUserConfigurationCompletedEventHandler)(System.Delegate.Remove(this.ao, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetUserAvailabilityCompletedEventHandler GetUserAvailabilityCompleted {
            add {
                lock (this) {
                    this.ap = ((GetUserAvailabilityCompletedEventHandler)(System.Delegate.Combine(this.ap, value)));
                }
            }
            remove {
                lock (this) {
                    this.ap = ((GetUserAvailabilityCompletedEventHandler)(System.Delegate.Remove(this.ap, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetUserOofSettingsCompletedEventHandler GetUserOofSettingsCompleted {
            add {
                lock (this) {
                    this.aq = ((GetUserOofSettingsCompletedEventHandler)(System.Delegate.Combine(this.aq, value)));
                }
            }
            remove {
                lock (this) {
                    this.aq = ((GetUserOofSettingsCompletedEventHandler)(System.Delegate.Remove(this.aq, value)));
                }
            }
        }
        
        /// <remarks/>
        public event SetUserOofSettingsCompletedEventHandler SetUserOofSettingsCompleted {
            add {
                lock (this) {
                    this.ar = ((SetUserOofSettingsCompletedEventHandler)(System.Delegate.Combine(this.ar, value)));
                }
            }
            remove {
                lock (this) {
                    this.ar = ((SetUserOofSettingsCompletedEventHandler)(System.Delegate.Remove(this.ar, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetServiceConfigurationCompletedEventHandler GetServiceConfigurationCompleted {
            add {
                lock (this) {
                    this.at = ((GetServiceConfigurationCompletedEventHandler)(System.Delegate.Combine(this.at, value)));
                }
            }
            remove {
                lock (this) {
                    this.at = ((GetServiceConfigurationCompletedEventHandler)(System.Delegate.Remove(this.at, value)));
                }
            }
        }
        
        /// <remarks/>
        public event GetMailTipsCompletedEventHandler GetMailTipsCompleted {
            add {
                lock (this) {
                    this.au = ((GetMailTipsCompletedEventHandler)(System.Delegate.Combine(this.au, value)));
                }
            }
            remove {
                lock (this) {
                    this.au = ((GetMailTipsCompletedEventHandler)(System.Delegate.Remove(this.au, value)));
                }
            }
        }
        
        /// <remarks/>
        public event PlayOnPhoneCompletedEventHandler PlayOnPhoneCompleted {
            add {
                lock (this) {
                    this.av = ((PlayOnPhoneCompletedEventHandler)(System.Delegate.Combine(this.av, value)));
                }
            }
            remove {
                lock (this) {
                    this.av = ((PlayOnPhoneCompletedEventHandler)(System.Delegate.Remove(this.av, value)));
                }
            }
        }
    }
}

#pragma warning restore 1591
