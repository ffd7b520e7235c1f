// Client script of ErrorLogs.aspx. The grid's detail images call ShowDetailsForm(id), which asks the
// page's AJAX manager for "ErrorLogDetailContent"; when that response is back the TextDetail window
// shows the entry. ClearAllErrorLogsButton has no server handler: its click is caught here, confirmed
// in the page's OK/Cancel dialog, and then posted with PageEventHidden "ClearAll".

function ErrorLogsOnAjaxRequestStart(sender, args) {
}

function ErrorLogsOnAjaxResponseEnd(sender, args) {
    if (args.get_eventArgument() === 'ErrorLogDetailContent') {
        $find(document.querySelector('[id$="TextDetailWindow"]').id).show();
    }
}

function ShowDetailsForm(errorLogId) {
    document.getElementById('SelectedErrorLogIdHidden').value = errorLogId;
    $find('ctl00_RadAjaxManager1').ajaxRequest('ErrorLogDetailContent');
}

// Runs before the button's own click handler (capture phase), which would post back without the event.
function ClearAllErrorLogsButton_Clicking(e) {
    var button = e.target.closest ? e.target.closest('[id$="ClearAllErrorLogsButton"]') : null;
    if (!button) {
        return;
    }
    e.stopPropagation();
    e.preventDefault();
    ShowOkCancelDialog(null, function () {
        document.getElementById('PageEventHidden').value = 'ClearAll';
        __doPostBack(button.name, '');
    });
}

document.addEventListener('click', ClearAllErrorLogsButton_Clicking, true);
