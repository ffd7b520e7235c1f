// Client functions shared by the admin site's master pages. Their names are set on the controls by
// Belvalia.WebLibrary.CustomControlStyles and by the pages' AJAX manager ClientEvents; each is called
// as (sender, args).

// Submit buttons: the button is disabled so a second click cannot post the form again.
function GenericSingleClickButton_Click(sender, args) {
    sender.set_enabled(false);
}

function GenericSingleClickButtonNonAjax_Click(sender, args) {
    sender.set_enabled(false);
}

// Loading panels: shown and hidden as they are; nothing to adjust.
function ShowAjaxLoadingPanel(sender, args) {
}

function HideAjaxLoadingPanel(sender, args) {
}

// AJAX manager and panel requests: nothing to do before the postback or after the page is back.
function OnAjaxRequestStart(sender, args) {
}

function OnAjaxResponseEnd(sender, args) {
}

function AjaxPanelRequestStart(sender, args) {
}

function AjaxPanelResponseEnd(sender, args) {
}

// List pages' grid buttons: once the OK/Cancel dialog is confirmed with the text of the hidden input
// messageId, the row id goes into the page's hidden input idInput and the event ("Edit" or
// "Delete") into PageEventHidden, and the page posts back; Page_Load acts on the two values.
function ConfirmPageEvent(messageId, idInput, id, pageEvent) {
    ShowOkCancelDialog(document.getElementById(messageId).value, function () {
        document.getElementById(idInput).value = id;
        document.getElementById('PageEventHidden').value = pageEvent;
        __doPostBack('', '');
    });
}
