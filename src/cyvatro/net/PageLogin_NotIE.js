<script type="text/javascript">
// Clears the redirect cookie of an earlier session and notes this session's start; browsers
// other than Internet Explorer are shown the download links of the supported ones.
document.cookie = 'cookies_stop_auto_redirect_screen_WebFormLogin=; path=/';
document.cookie = 'HitWaitBoxSessionStart={DateTimeSessionStart}; path=/';
var AutoRedirectTo = '{AutoRedirectTo}';
</script>
