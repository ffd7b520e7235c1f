// Client script of Administration/ReticleRanges.aspx: the AJAX manager events of the page (nothing to do before
// the postback or after the page is back) and the grid's edit and delete buttons.

function ReticleRangesOnAjaxRequestStart(sender, args) {
}

function ReticleRangesOnAjaxResponseEnd(sender, args) {
}

function EditButtonClick(id) {
    ConfirmPageEvent('EditMessageHidden', 'SelectedReticleRangeIdHidden', id, 'Edit');
}

function DeleteButtonClick(id) {
    ConfirmPageEvent('DeleteMessageHidden', 'SelectedReticleRangeIdHidden', id, 'Delete');
}
