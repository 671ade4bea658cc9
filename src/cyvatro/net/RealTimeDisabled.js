<script type="text/javascript">
// Real time updates are disabled: the page shows the messages of its last update.
</script>
