<script type="text/javascript">
// Shows or hides the messages of a system under its row of the main page.
function expandPanel(id) {
    var panel = document.getElementById(id);
    if (panel) panel.style.display = panel.style.display == 'none' ? 'block' : 'none';
}
// Brings up the notice that the messages have changed.
var messageNotification = null;
function openMessageNotification() {
    messageNotification = window.open('', 'messageNotification', 'width=300,height=100');
    if (messageNotification) messageNotification.document.title = 'New messages';
}
</script>
