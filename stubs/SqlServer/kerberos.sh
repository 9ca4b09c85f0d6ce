#!/bin/bash
# SQL Server stand-in: a local MIT Kerberos realm for Windows (integrated) sign-in, a plain stand-in for the
# domain that Windows gives. It installs Debian's MIT Kerberos when missing, makes the realm and its KDC on
# 127.0.0.1, the stand-in's service principal MSSQLSvc/localhost:PORT with its keytab, and a ticket for the
# user that runs the programs (from that user's own keytab). start.sh hands the keytab to the stand-in when
# it exists. A principal user@REALM signs in as the Windows login REALM\user.
#   SQLSTUB_PORT    the stand-in's port (14330)
#   SQLSTUB_REALM   the realm: the machine's name in capitals, the domain Mono gives Environment.UserDomainName
#   SQLSTUB_KEYTAB  the stand-in's keytab (/etc/krb5kdc/sqlserverstub.keytab)
set -e
PORT=${SQLSTUB_PORT:-14330}
REALM=${SQLSTUB_REALM:-$(uname -n | cut -d. -f1 | tr '[:lower:]' '[:upper:]')}
KEYTAB=${SQLSTUB_KEYTAB:-/etc/krb5kdc/sqlserverstub.keytab}
RUNNER=$(id -un)

if ! command -v krb5kdc >/dev/null || ! command -v kadmin.local >/dev/null || ! command -v kinit >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq krb5-kdc krb5-admin-server krb5-user >/dev/null
fi
mkdir -p /etc/krb5kdc /var/lib/krb5kdc
cat > /etc/krb5.conf <<EOF
[libdefaults]
    default_realm = $REALM
    dns_lookup_realm = false
    dns_lookup_kdc = false
    rdns = false
    dns_canonicalize_hostname = false
[realms]
    $REALM = {
        kdc = 127.0.0.1
        admin_server = 127.0.0.1
    }
[logging]
    kdc = FILE:/var/log/krb5kdc.log
EOF
cat > /etc/krb5kdc/kdc.conf <<EOF
[kdcdefaults]
    kdc_ports = 88
    kdc_tcp_ports = 88
[realms]
    $REALM = {
        database_name = /var/lib/krb5kdc/principal-$REALM
        key_stash_file = /etc/krb5kdc/stash-$REALM
        acl_file = /etc/krb5kdc/kadm5.acl
    }
EOF
[ -f "/var/lib/krb5kdc/principal-$REALM" ] || kdb5_util create -s -r "$REALM" -P "$(head -c 24 /dev/urandom | base64)" >/dev/null
pgrep -x krb5kdc >/dev/null || krb5kdc

SERVICE="MSSQLSvc/localhost:$PORT"
kadmin.local -q "getprinc $SERVICE" 2>/dev/null | grep -q "^Principal:" || kadmin.local -q "addprinc -randkey $SERVICE" >/dev/null 2>&1
[ -f "$KEYTAB" ] && klist -k "$KEYTAB" 2>/dev/null | grep -q "$SERVICE@$REALM" || kadmin.local -q "ktadd -k $KEYTAB $SERVICE" >/dev/null
kadmin.local -q "getprinc $RUNNER" 2>/dev/null | grep -q "^Principal:" || kadmin.local -q "addprinc -randkey $RUNNER" >/dev/null 2>&1
USER_KEYTAB=/etc/krb5kdc/$RUNNER.keytab
[ -f "$USER_KEYTAB" ] || kadmin.local -q "ktadd -k $USER_KEYTAB $RUNNER" >/dev/null
kinit -k -t "$USER_KEYTAB" "$RUNNER@$REALM"
echo "Kerberos realm $REALM on 127.0.0.1: $SERVICE in $KEYTAB, a ticket for $RUNNER@$REALM (Windows login $REALM\\$RUNNER)"
