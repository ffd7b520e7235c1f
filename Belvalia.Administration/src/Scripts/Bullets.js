// Client script of Administration/Bullets.aspx: the AJAX manager events of the page (nothing to do before
// the postback or after the page is back) and the grid's edit and delete buttons.

function BulletsOnAjaxRequestStart(sender, args) {
}

function BulletsOnAjaxResponseEnd(sender, args) {
}

function EditButtonClick(id) {
    ConfirmPageEvent('EditMessageHidden', 'SelectedBulletIdHidden', id, 'Edit');
}

function DeleteButtonClick(id) {
    ConfirmPageEvent('DeleteMessageHidden', 'SelectedBulletIdHidden', id, 'Delete');
}
