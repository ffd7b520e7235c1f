// Client functions of the calculator's pages. The AJAX manager's ClientEvents name
// OnAjaxRequestStart and OnAjaxResponseEnd; the numeric boxes' OnValueChanged name the
// *_ValueChanged functions, which tell the server which value changed and which box keeps the focus.

// Nothing to do before the request or after the page is back.
function OnAjaxRequestStart(sender, args) {
}

function OnAjaxResponseEnd(sender, args) {
}

// The page's hidden ToFocusID field carries the client id of the changed box; the server focuses it.
function ValueChangedRequest(sender, argument) {
    document.querySelector('[id$="ToFocusID"]').value = sender.get_id();
    RadAjaxRequest(argument);
}

function BallisticCoefficientText_ValueChanged(sender, args) {
    ValueChangedRequest(sender, 'BallisticCoefficientChanged');
}

function MuzzleVelocityText_ValueChanged(sender, args) {
    ValueChangedRequest(sender, 'MuzzleVelocityChanged');
}

// Confirmation's atmosphere boxes 1 to 3.
function TextBox1_ValueChanged(sender, args) {
    ValueChangedRequest(sender, 'AtmosphereChanged1');
}

function TextBox2_ValueChanged(sender, args) {
    ValueChangedRequest(sender, 'AtmosphereChanged2');
}

function TextBox3_ValueChanged(sender, args) {
    ValueChangedRequest(sender, 'AtmosphereChanged3');
}

// Results' review-inputs dialog (Controls/ReviewInputDialog).
function ShowReviewInputDialog() {
    $find(document.querySelector('[id$="ReviewInputDialogWindow"]').id).show();
}

function CloseReviewInputDialog() {
    $find(document.querySelector('[id$="ReviewInputDialogWindow"]').id).close();
}
