// Client script of Administration/Scopes.aspx: the AJAX manager events of the page (nothing to do before
// the postback or after the page is back) and the grid's edit and delete buttons.

function ScopesOnAjaxRequestStart(sender, args) {
}

function ScopesOnAjaxResponseEnd(sender, args) {
}

function EditButtonClick(id) {
    ConfirmPageEvent('EditMessageHidden', 'SelectedScopeIdHidden', id, 'Edit');
}

function DeleteButtonClick(id) {
    ConfirmPageEvent('DeleteMessageHidden', 'SelectedScopeIdHidden', id, 'Delete');
}

// Link buttons of the reticle rows: the uploaded image, or the reticle's detail or web page, opens
// in a new window.
function ReticleImageButtonClick(url) {
    window.open(url, '_blank');
}

function ReticleWebLinkButtonClick(url) {
    window.open(url, '_blank');
}

// Link button of the scope rows: the scope's web page opens in a new window.
function ScopeWebLinkButtonClick(url) {
    window.open(url, '_blank');
}
