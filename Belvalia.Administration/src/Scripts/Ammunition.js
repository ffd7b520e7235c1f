// Client script of Administration/Ammunition.aspx: the AJAX manager events of the page (nothing to do before
// the postback or after the page is back) and the grid's edit and delete buttons.

function AmmunitionOnAjaxRequestStart(sender, args) {
}

function AmmunitionOnAjaxResponseEnd(sender, args) {
}

function EditButtonClick(id) {
    ConfirmPageEvent('EditMessageHidden', 'SelectedAmmunitionIdHidden', id, 'Edit');
}

function DeleteButtonClick(id) {
    ConfirmPageEvent('DeleteMessageHidden', 'SelectedAmmunitionIdHidden', id, 'Delete');
}
