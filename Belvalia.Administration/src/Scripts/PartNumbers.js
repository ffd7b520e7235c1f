// Client script of Administration/PartNumbers.aspx: the AJAX manager events of the page (nothing to do before
// the postback or after the page is back) and the grid's edit and delete buttons.

function PartNumbersOnAjaxRequestStart(sender, args) {
}

function PartNumbersOnAjaxResponseEnd(sender, args) {
}

function EditButtonClick(id) {
    ConfirmPageEvent('EditMessageHidden', 'SelectedPartNumberIdHidden', id, 'Edit');
}

function DeleteButtonClick(id) {
    ConfirmPageEvent('DeleteMessageHidden', 'SelectedPartNumberIdHidden', id, 'Delete');
}
