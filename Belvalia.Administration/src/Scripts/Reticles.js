// Client script of Administration/Reticles.aspx: the AJAX manager events of the page (nothing to do before
// the postback or after the page is back) and the grid's edit and delete buttons.

function ReticlesOnAjaxRequestStart(sender, args) {
}

function ReticlesOnAjaxResponseEnd(sender, args) {
}

function EditButtonClick(id) {
    ConfirmPageEvent('EditMessageHidden', 'SelectedReticleIdHidden', id, 'Edit');
}

function DeleteButtonClick(id) {
    ConfirmPageEvent('DeleteMessageHidden', 'SelectedReticleIdHidden', id, 'Delete');
}

// Link buttons of the reticle rows: the uploaded image, or the reticle's detail or web page, opens
// in a new window.
function ReticleImageButtonClick(url) {
    window.open(url, '_blank');
}

function ReticleWebLinkButtonClick(url) {
    window.open(url, '_blank');
}
