// Client functions of the OkCancelDialog user control. Page scripts open the dialog with
// ShowOkCancelDialog(message, onOk, onCancel); the OK and Cancel buttons (OnClientClicked OkButton_Click
// and CancelButton_Click) close it and then call onOk or onCancel when given.
var OkCancelDialogCallbacks = null;

// message (HTML) replaces the dialog text when given; the page's single OkCancelDialog is opened.
function ShowOkCancelDialog(message, onOk, onCancel) {
    var dialogWindow = document.querySelector('[id$="OkCancelDialogWindow"]');
    var text = document.getElementById('PageDialogMessage');
    if (text && message !== undefined && message !== null) {
        text.innerHTML = message;
    }
    OkCancelDialogCallbacks = { ok: onOk, cancel: onCancel };
    $find(dialogWindow.id).show();
}

// The button's client id is <window client id>_C_<button id>.
function CloseOkCancelDialog(sender, choice) {
    var callbacks = OkCancelDialogCallbacks;
    OkCancelDialogCallbacks = null;
    $find(sender.get_id().replace(/_C_[^_]+$/, '')).close();
    if (callbacks && typeof callbacks[choice] === 'function') {
        callbacks[choice]();
    }
}

function OkButton_Click(sender, args) {
    CloseOkCancelDialog(sender, 'ok');
}

function CancelButton_Click(sender, args) {
    CloseOkCancelDialog(sender, 'cancel');
}
