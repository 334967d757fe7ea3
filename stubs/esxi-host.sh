#!/usr/bin/env bash
# Stand-in for the ESXi host, which can't run here: Debian's real OpenSSH server on 127.0.0.1:22,
# with keyboard-interactive login for the user esx (password esx-secret), whose Linux shell runs the commands.
# Its host keys go into this user's ~/.ssh/known_hosts, which the client checks.
set -e
[ -x /usr/sbin/sshd ] || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y openssh-server; }
id esx >/dev/null 2>&1 || useradd -m -s /bin/bash esx
echo esx:esx-secret | chpasswd
ssh-keygen -A
mkdir -p /run/sshd
(: </dev/tcp/127.0.0.1/22) 2>/dev/null || /usr/sbin/sshd -o ListenAddress=127.0.0.1 -o KbdInteractiveAuthentication=yes
mkdir -p ~/.ssh
grep -qs '^127.0.0.1 ' ~/.ssh/known_hosts || ssh-keyscan 127.0.0.1 >> ~/.ssh/known_hosts
