// Stand-in for the game's push server: a Faye (Bayeux) server at http://127.0.0.1:PORT/faye,
// long-polling and WebSocket. Usage: node server.js PORT
// Publish by an HTTP POST of [{"channel":"/test","data":{...}}] to the same url.
var http = require('http');
var faye = require('faye');

var port = parseInt(process.argv[2], 10);
var server = http.createServer();
var bayeux = new faye.NodeAdapter({ mount: '/faye', timeout: 45 });
bayeux.attach(server);
server.listen(port, '127.0.0.1', function ()
{
    console.log('listening on ' + port);
});
