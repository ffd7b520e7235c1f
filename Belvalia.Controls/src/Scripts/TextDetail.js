// Client functions of the TextDetail user control, named by its code-behind: the close button's
// OnClientClicked and the loading panel's OnClientShowing / OnClientHiding.

// The button's client id is <window client id>_C_CloseTextDetailWindowButton.
function CloseTextDetailWindowButton_Click(sender, args) {
    $find(sender.get_id().replace(/_C_CloseTextDetailWindowButton$/, '')).close();
}

// The loading panel is shown and hidden as it is; nothing to adjust.
function ShowTextDetailAjaxLoadingPanel(sender, args) {
}

function HideTextDetailAjaxLoadingPanel(sender, args) {
}
