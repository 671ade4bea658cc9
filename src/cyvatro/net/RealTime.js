<script type="text/javascript">
// Real time: waits on HitRealTime.ashx, which answers {1} when the messages changed, {0} after
// its wait and {-2} when the site stops; a change reloads the page, a wait polls again.
function hitRealTimePoll() {
    var request = new XMLHttpRequest();
    request.open('GET', 'HitRealTime.ashx?' + new Date().getTime(), true);
    request.onreadystatechange = function () {
        if (request.readyState != 4) return;
        if (request.status == 200 && request.responseText == '{1}') window.location.reload();
        else if (request.status == 200 && request.responseText == '{0}') hitRealTimePoll();
    };
    request.send(null);
}
hitRealTimePoll();
</script>
