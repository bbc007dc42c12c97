/*
 * Event data that carries one selected object, which may be null, to selection handlers.
 */
using System;

namespace EvnoRo.Controls.Extended {
    public class SelEventArgs : EventArgs {
        private readonly object _mSelectItem;
        public object SelectItem => _mSelectItem;

        public SelEventArgs(object pSelectItem) {
            _mSelectItem = pSelectItem;
        }
    }
}
